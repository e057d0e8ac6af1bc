using UnityEngine;

public class TriggerBallForceBoost : ObjectBase {

	public float power = 15;
	public Vector3 directionVect = new Vector3(1,0,0);

	
	void OnTriggerEnter (Collider other) {
        if(other.gameObject.tag == "Player"){
			// The direction is given in local space, so rotating the trigger turns the boost;
			// VelocityChange ignores the ball's mass.
			other.rigidbody.AddForce(transform.TransformDirection(directionVect) * power, ForceMode.VelocityChange);
			//activate -> sends the ball mechanics into a "sideEffect" mode where an appropriate script is already running
			BowlingBall ballScript = (BowlingBall)other.gameObject.GetComponent(typeof(BowlingBall));
			if(ballScript)ballScript.activateTrail();
			// Unlike the other triggers, this one does not check that an audio source exists.
			if(GameManager.GetInstance().GetSoundEffects()) audio.Play();
		}
	}
}
