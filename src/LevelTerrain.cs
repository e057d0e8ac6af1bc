using UnityEngine;

/// <summary>
/// Height of the level's terrain in world space.
/// </summary>
public class LevelTerrain {
	/// <summary>
	/// The terrain reports heights relative to its own position, so that position's height is added.
	/// </summary>
	public static float SampleHeight(Vector3 position) {
		Terrain terrain = Terrain.activeTerrain;
		return terrain.SampleHeight(position) + terrain.transform.position.y;
	}
}
