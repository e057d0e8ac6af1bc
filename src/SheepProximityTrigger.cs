using UnityEngine;

public class SheepProximityTrigger : MonoBehaviour {
	
	/// <summary>
	/// Only the sheep reference is used; the trigger does nothing else to it beyond calling
	/// proximityTrigger.
	/// </summary>
	public Sheep sheep;
	
	
	//when the bowling ball enters the trigger, the sheep run away
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			//if a sound is active
			if(audio && GameManager.GetInstance().GetSoundEffects())audio.Play();
			sheep.proximityTrigger();
		}
	}
}
