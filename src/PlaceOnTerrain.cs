/*
 * Snaps this object onto the terrain surface once at Start by setting its height to the sampled
 * terrain height under its position.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlaceOnTerrain : MonoBehaviour
{
	public virtual void Start()
	{
		var terrainHeight = LevelTerrain.SampleHeight(this.transform.position);
		var position = this.transform.position;
		position.y = terrainHeight;
		this.transform.position = position;
	}
	
	public virtual void Main()
	{
	}
}
