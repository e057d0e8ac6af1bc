/*
 * Makes the ball wobble when the player touches this pickup, by pushing its spin back and forth
 * along the camera-to-ball direction for `badTime` seconds. The trigger starts a green sickness
 * tint, wobbly particles and camera motion blur for the same span, then hides the pickup and drops
 * its collider. The pickup object stays alive so the `BadMovement` coroutine, which reads
 * `ballGameObject` stored by the trigger, can run and then destroy it.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PickupBadWavy : ObjectBase
{
	public int forceAmount;
	public int badTime;
	public float delayBetweenDirections;
	private GameObject ballGameObject;
	public GameObject effectPrefab;
	
	public PickupBadWavy()
	{
		forceAmount = 1000;
		badTime = 5;
		delayBetweenDirections = 0.25f;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!entered && other.gameObject.tag == "Player")
		{
			entered = true;
			ballGameObject = other.gameObject;
			var shader = (BallShader)other.gameObject.GetComponent(typeof(BallShader));
			shader.StartCoroutine_Auto(shader.Sick(badTime, Color.green));
			var bowlingBall = (BowlingBall)other.gameObject.GetComponent(typeof(BowlingBall));
			bowlingBall.StartCoroutine_Auto(bowlingBall.emitWobblyParticle(badTime));
			var ballFollowCamera = BallFollowCamera.instance;
			ballFollowCamera.StartCoroutine_Auto(ballFollowCamera.ActivateMotionBlur(badTime, 0.65f));
			if (this.audio && GameManager.GetInstance().GetSoundEffects())
			{
				this.audio.Play();
			}
			if (effectPrefab)
			{
				Instantiate(effectPrefab);
			}
			enableDistancing = false;
			this.renderer.enabled = false;
			StartCoroutine_Auto(BadMovement());
			UnityEngine.Object.Destroy(this.collider);
		}
	}
	
	/// <summary>
	/// Flips the torque sign on every push; with badTime 5 and a 0.25 s delay that is roughly 20
	/// pushes of alternately +1000 and -1000 along the view direction.
	/// </summary>
	public virtual IEnumerator BadMovement()
	{
		var moveDir = 1;
		var start = Time.time;
		while ((Time.time - start) < badTime)
		{
			var force = (ballGameObject.transform.position - Camera.main.transform.position).normalized * forceAmount * moveDir;
			moveDir *= -1;
			// VelocityChange applies the value straight to angular velocity, ignoring the ball's
			// mass.
			ballGameObject.rigidbody.AddTorque(force, ForceMode.VelocityChange);
			yield return new WaitForSeconds(delayBetweenDirections);
		}
		UnityEngine.Object.Destroy(this.gameObject);
		yield break;
	}
	
	public override void Main()
	{
	}
}
