using UnityEngine;
using System.Collections;

public class TreeTunnelEnter : MonoBehaviour {
	public Transform animatedObject; //the animated object in the level
	private bool playingAnim = false; //only check for exit if started playing
	private GameObject ball; //ref to the ball
	private BowlingBall ballScript; //ref to the script
	private BallFollowCamera ballCamera;
	public Transform cameraPosition; //camera transform for when going through the tunnel
	
	public bool pauseState = true; //run when game is unpaused
	

	//if this is activated and entered by the player, activate the animation for moving into the trunk
	void OnTriggerEnter(Collider other) {
		//only the ball closest to the tree entrance will work
		if(other.gameObject.tag == "Player") {
			//get the reference to the ball
			ball = other.gameObject;
			// The ball needs a BowlingBall component; later steps use its shadow, input and audio.
			ballScript = ball.GetComponent(typeof(BowlingBall)) as BowlingBall;
			
			//disable the shadow so it appears as if the ball is in the tunnel
			ballScript.shadowProjector.enabled = false;
			//set the camera to higher position
			StartCoroutine(SetCameraToHighPosition());
			//prevent the rigidbody from moving
			ball.rigidbody.isKinematic = true;
			//shut off input
			ballScript.inputActive = false;
			//reset the scaling if not scaled to normal
			ballScript.StartCoroutine(ballScript.scaleToNormal());
			ballScript.StopAudio(true);

			animatedObject.animation.Play();
			playingAnim = true;
			
			if(GameManager.GetInstance().GetSoundEffects())audio.Play();
		}
	}
	
	//use to move the ball with the sliding tree trunk so that it does not get lost in the void
	public void  LateUpdate (){
		// Does nothing until the player has entered, so the pause audio check only starts then.
		if(ball){
			if(playingAnim){ //if the animation has started, follow it
				// The ball is pinned to the animated object each frame while the animation plays.
				ball.rigidbody.transform.position = animatedObject.transform.position; //only using the rigidbody position - seems to work better?
				checkForExit();
			}
			
			//tie in the sound to correctly work with pausing
			var isPaused = PlayerData.IsPaused();
			// Acts only when the pause state changes, so audio is not restarted every frame.
			if(pauseState != isPaused){
				if(isPaused)audio.Pause();
				else if(GameManager.GetInstance().GetSoundEffects())
					audio.Play();
				pauseState = isPaused;
			}
		}
	}
	
	//after the animation is done, play it backwards to exit
	public void  checkForExit (){
		//only check if still playing the animation
		if(animatedObject.animation.isPlaying == false){
			//reset the ball
			ballScript.inputActive = true;
			ball.rigidbody.isKinematic = false; //make the ball now physical again
			ballScript.shadowProjector.enabled = true; //turn the shadow back on
			//camera position is null
			if(cameraPosition)ballCamera.positionOnObject = null;
			audio.Stop();
			ballScript.StopAudio(false);
			// Removes only this script, so the trigger cannot start a second ride.
			Destroy(this);
		}
	}
	
	//gradually change the camera
	public IEnumerator SetCameraToHighPosition (){
		if(cameraPosition){
			ballCamera = Camera.main.GetComponent(typeof(BallFollowCamera)) as BallFollowCamera;
			ballCamera.positionOnObject = cameraPosition.transform;
			// The high camera holds for 1.5 seconds, even if the ride is still running.
			yield return new WaitForSeconds(1.5f);
			ballCamera.positionOnObject = null;
		}
	}

}
