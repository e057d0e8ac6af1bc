using UnityEngine;

public class SoundFXTrigger : MonoBehaviour {


	/// <summary>
	/// Needs a real collision, not a trigger, and plays only if both an audio source and sound
	/// effects are on.
	/// </summary>
	void  OnCollisionEnter ( Collision collision  ){
		//if colliding with the player and there is an audio source
		if (collision.gameObject.tag == "Player" && audio && GameManager.GetInstance().GetSoundEffects()){ audio.Play(); }
	}
}
