/*
 * Each frame, after other updates, moves this object to a target transform plus an offset,
 * optionally resting it on the terrain under the target and optionally keeping it no more than
 * `maxTerrainDistance` above that terrain.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PositionMatch : MonoBehaviour
{
	public Transform @object;
	public Vector3 offset;
	public bool placeOnTerrain;
	public bool useMaxTerrainDistance;
	public float maxTerrainDistance;
	
	public PositionMatch()
	{
		placeOnTerrain = true;
		useMaxTerrainDistance = false;
		maxTerrainDistance = 20;
	}
	
	/// <summary>
	/// LateUpdate runs after Update, so the target has already moved this frame.
	/// </summary>
	public virtual void LateUpdate()
	{
		this.transform.position = @object.position + offset;
		if (placeOnTerrain)
		{
			var terrainHeight = LevelTerrain.SampleHeight(@object.transform.position) + offset.y;
			var position = this.transform.position;
			position.y = terrainHeight;
			this.transform.position = position;
		}
		if (useMaxTerrainDistance)
		{
			var terrainHeight = LevelTerrain.SampleHeight(@object.transform.position) + offset.y;
			// Terrain 5, offset.y 2, target at 40 gives 42 - 7 = 35 above; that exceeds 20, so y
			// becomes 27. With `placeOnTerrain` set the difference is 0 and nothing changes.
			var heightDiff = this.transform.position.y - terrainHeight;
			if (heightDiff > maxTerrainDistance)
			{
				var newHeight = terrainHeight + maxTerrainDistance;
				var position = this.transform.position;
				position.y = newHeight;
				this.transform.position = position;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
