using UnityEngine;

//version for an object that is simular to the bowling ball
public class TerrainShadow : MonoBehaviour {
	public Transform @object;
	public Vector3 offset;
	
	
	//Update to LateUpdate - do this after everything is updated so we don't reverse a value
	public void  LateUpdate (){
		// Follows the target first, then moves only the height down to the terrain.
		transform.position = @object.position+offset;
		// Reading .mesh gives this renderer its own mesh copy, so the edits do not change the
		// shared asset.
		Mesh mesh = transform.GetComponent<MeshFilter>().mesh;
		Vector3[] newVertices = mesh.vertices;
		
		//match the shadow to the vertexes
		//move to the shadow and pull down to the terrain, then reverse that so that it drops to the new, true position
		var height = LevelTerrain.SampleHeight(@object.transform.position)+offset.y; //get the height IN WORLD COORD given the terrain
		var newPos = transform.position;
		newPos.y = height; //match the top level of the shadow to the new height
		transform.position = newPos;
		
		//go through all of the vertices to make the natural shadow (does not accept gaps very nicely)
		for (int i = 0; i < newVertices.Length; i++){
			// Flattens the vertex first so its world position samples the terrain straight below
			// it.
			newVertices[i].y = 0;
			var worldVert = transform.TransformPoint(newVertices[i]);
			var terVertHeight = LevelTerrain.SampleHeight(worldVert);
			// Height is made local by taking away the shadow's own height; this assumes the object
			// is not rotated or scaled on y.
			var newVertHeight = terVertHeight - transform.position.y;
			newVertices[i].y += newVertHeight; //return to object and havk off
		}
		
		mesh.vertices = newVertices;
 	}
}
