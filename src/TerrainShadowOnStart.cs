using UnityEngine;

//version for an object, run once
public class TerrainShadowOnStart : MonoBehaviour {
	public Vector3 offset;
	
	//fit the shadow to the terrain once at start
	public void  Start (){
		Mesh mesh = transform.GetComponent<MeshFilter>().mesh;
		Vector3[] newVertices = mesh.vertices;
		
		//match the shadow to the vertexes
		//move to the shadow and pull down to the terrain, then reverse that so that it drops to the new, true position
		
		//go through all of the vertices to make the natural shadow (does not accept gaps very nicely)
		for (int i = 0; i < newVertices.Length; i++){
			// Same fitting as TerrainShadow, but the offset is added to every vertex instead of to
			// the object.
			newVertices[i].y = 0;
			var worldVert = transform.TransformPoint(newVertices[i]);
			var terVertHeight = LevelTerrain.SampleHeight(worldVert) + offset.y;
			var newVertHeight = terVertHeight - transform.position.y;
			newVertices[i].y += newVertHeight; //return to object and havk off
		}
		
		// Runs once, so the shadow does not follow the terrain if the object moves later.
		mesh.vertices = newVertices;
 	}
}
