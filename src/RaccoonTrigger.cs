/*
 * Launches a small Player ball up to a raccoon and cannon. The trigger waits 0.1 seconds, takes
 * over the camera, counts the entry and may grant an achievement. It then holds the ball at
 * matchToPosition while the raccoon slides from raccoonStart to raccoonEnd. Finally it fires the
 * ball upward, releases the camera and removes itself.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class RaccoonTrigger : MonoBehaviour 
{ 
	public Transform matchToPosition;
	public Transform raccoon;
	public Transform raccoonStart;
	public Transform raccoonEnd;
	public Transform cameraPos;
	
	public IEnumerator OnTriggerEnter(Collider other)
	{
		// Unity runs an OnTriggerEnter that returns IEnumerator as a coroutine, so this delay
		// comes before the tag check.
		yield return new WaitForSeconds(.1f);
		
		if(other.gameObject.tag == "Player")
 	    {
     		BowlingBall otherBallScript = (BowlingBall)other.gameObject.GetComponent(typeof(BowlingBall));
			
			// Only balls whose x scale is below 0.51 are taken; scaleToNormal then grows the ball
			// back.
			if(otherBallScript.transform.localScale.x < 0.51f)
			{
				BallFollowCamera bfCam = (BallFollowCamera)Camera.main.GetComponent(typeof(BallFollowCamera));
				bfCam.positionOnObject = cameraPos.transform;
				
				PlayerData.raccoonEnterCount++;
				
				int level = GameManager.GetInstance().GetLevel();
				
				// The achievement is granted only on level 3, when the count reaches exactly 2.
				if(level == 3 && PlayerData.raccoonEnterCount == 2)
					GameManager.GetInstance().AddAchievement(level, (int)eAchievements.ACHIEVEMENT_OTHER_1);
				
				other.gameObject.transform.position = matchToPosition.position;
				otherBallScript.StartCoroutine(otherBallScript.scaleToNormal());
				
				otherBallScript.rigidbody.angularVelocity = new Vector3(0,0,0);
				otherBallScript.rigidbody.velocity = new Vector3(0,0,0);
				
				yield return new WaitForSeconds(.5f);
				
				if (GameManager.GetInstance().GetSoundEffects())
				   audio.Play();
				
			    //Fly up to the cannon
				var counter = 0f;
				// counter rises by deltaTime * 4, so the slide takes about 0.25 seconds, roughly
				// 15 frames at 60 fps. Each frame the ball is re-pinned and its velocity zeroed,
				// so physics cannot move it.
				while(counter < 1)
				{
					raccoon.position = Vector3.Lerp(raccoonStart.position, raccoonEnd.position, counter);
					
					other.gameObject.transform.position = matchToPosition.position;
					other.gameObject.transform.rotation = matchToPosition.rotation;
					
					otherBallScript.rigidbody.angularVelocity = new Vector3(0,0,0);
					otherBallScript.rigidbody.velocity = new Vector3(0,0,0);
					
					// A zero-second wait resumes on a later frame, so the loop advances once per
					// frame.
					yield return new WaitForSeconds(0.0f);
					counter += Time.deltaTime * 4;
				}
				
				other.gameObject.transform.position = matchToPosition.position;
				otherBallScript.rigidbody.angularVelocity = new Vector3(0,0,0);
				otherBallScript.rigidbody.velocity = new Vector3(0,0,0);
				// Adds 3.5 units of velocity along matchToPosition's local up axis.
				otherBallScript.rigidbody.AddForce(matchToPosition.transform.TransformDirection(new Vector3( 0, 1, 0)) * 3.5f, ForceMode.VelocityChange);
				
				yield return new WaitForSeconds(.5f);
				
				bfCam.positionOnObject = null;
				
				// Removing the component means later entries do nothing.
				Destroy (this);
			}	
 	    }
	}
	
	public void Main() {}
}
