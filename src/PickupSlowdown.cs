/*
 * Slows the ball for `badTime` seconds when the player touches this pickup by capping its angular
 * velocity at a quarter of the ball's maximum speed. The trigger adds a blue sickness tint and
 * wobbly particles, hides the pickup and drops its collider, leaving the object alive until the
 * `Slowdown` coroutine restores the cap and destroys it.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PickupSlowdown : ObjectBase
{
	public int badTime;
	private GameObject ballGameObject;
	public GameObject effectPrefab;
	
	public PickupSlowdown()
	{
		badTime = 5;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!entered && other.gameObject.tag == "Player")
		{
			entered = true;
			ballGameObject = other.gameObject;
			var shader = (BallShader)other.gameObject.GetComponent(typeof(BallShader));
			shader.StartCoroutine_Auto(shader.Sick(badTime, Color.blue));
			var bowlingBall = (BowlingBall)other.gameObject.GetComponent(typeof(BowlingBall));
			bowlingBall.StartCoroutine_Auto(bowlingBall.emitWobblyParticle(badTime));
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
			StartCoroutine_Auto(Slowdown());
			UnityEngine.Object.Destroy(this.collider);
		}
	}
	
	public virtual IEnumerator Slowdown()
	{
		// The ball's own cap, so an overlapping slowdown does not save and put back the reduced one.
		float defaultMaxAngularVelocity = BowlingBall.instance.maxSpeed;
		// A maxSpeed of 40, for example, caps rotation at 10 for the duration.
		BowlingBall.instance.rigidbody.maxAngularVelocity = defaultMaxAngularVelocity / 4;
		yield return new WaitForSeconds(badTime);
		BowlingBall.instance.rigidbody.maxAngularVelocity = defaultMaxAngularVelocity;
		UnityEngine.Object.Destroy(this.gameObject);
		yield break;
	}
	
	public override void Main()
	{
	}
}
