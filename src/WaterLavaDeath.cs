/*
 * When the player enters this trigger, it splashes, freezes the ball and camera, fades out the
 * camera and respawns the player. A cooldown blocks any repeat triggers meanwhile.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WaterLavaDeath : MonoBehaviour
{
	public GameObject splashPrefab;
	private float triggerDelay ;
	private bool triggerOn ;
	
	public WaterLavaDeath()
	{
		triggerDelay = 3;
		triggerOn = true;
	}
	
	public IEnumerator OnTriggerEnter(Collider other){
		if (triggerOn && other.gameObject.tag == "Player"){
			// The cooldown starts first, so overlaps during the 1.5-second sequence are ignored.
			StartCoroutine(triggerOff());
			if (splashPrefab)
				Instantiate(splashPrefab, other.gameObject.transform.position, Quaternion.identity);
			if (audio && GameManager.GetInstance().GetSoundEffects()){
				audio.Play();	
			}	
			BallFollowCamera.instance.lockPosition = true;
			BowlingBall.instance.StopAudio(true);
			BowlingBall.instance.FreezeBall (true, BowlingBall.instance.transform.position);
			yield return new WaitForSeconds(0.5f);
			Camera.main.SendMessage("fadeOut");
			yield return new WaitForSeconds(1);
			PlayerData.ReSpawn();
		}
	}
	
	public IEnumerator triggerOff(){
		triggerOn = false;
		yield return new WaitForSeconds(triggerDelay);
		triggerOn = true;
	}
}
