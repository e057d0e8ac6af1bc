/*
 * Publishes this object's transform and the assigned camera transform as the player's spawn points
 * when it starts.
 */
using UnityEngine;

public class StartSpawn : MonoBehaviour {
	public Transform cameraSpawn;
	// Use this for initialization
	public void  Start (){
		PlayerData.spawnPoint = transform;
		PlayerData.spawnCameraPt = cameraSpawn;
	}
}
