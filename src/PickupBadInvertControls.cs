/*
 * Punishes the player for touching this pickup by reversing the ball's controls for a set time,
 * with green sickness tint, drunk particles, optional sound and effect prefab. The trigger hides
 * the pickup and removes its collider but keeps the object alive, because the `BadControls`
 * coroutine runs on it and must finish before the object destroys itself. A static counter shared
 * by every instance keeps overlapping pickups from restoring controls early.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PickupBadInvertControls : ObjectBase
{
	public float invertedTime;
	private BowlingBall bowlingBall;
	public GameObject effectPrefab;
	
	public PickupBadInvertControls()
	{
		invertedTime = 5;
	}
	
	/// <summary>
	/// Shared by all instances: counts inverted-control effects still running, so only the last one
	/// to expire sets the direction back to normal.
	/// </summary>
	public static int collectCount = 0;
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!entered && other.gameObject.tag == "Player")
		{
			entered = true;
			bowlingBall = (BowlingBall)other.gameObject.GetComponent(typeof(BowlingBall));
			bowlingBall.StartCoroutine_Auto(bowlingBall.emitDrunkParticle(invertedTime));
			var shader = (BallShader)other.gameObject.GetComponent(typeof(BallShader));
			shader.StartCoroutine_Auto(shader.Sick(invertedTime, Color.green));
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
			StartCoroutine_Auto(BadControls());
			// Only the collider is destroyed, not the object, so no further trigger fires while
			// the `BadControls` coroutine started above keeps running; destroying the GameObject
			// would stop it.
			UnityEngine.Object.Destroy(this.collider);
		}
	}
	
	public virtual IEnumerator BadControls()
	{
		bowlingBall.controlDirection = -1;
		collectCount++;
		yield return new WaitForSeconds(invertedTime);
		collectCount--;
		// With invertedTime 5, pickups at t=0 and t=3 raise the count to 2; at t=5 it drops to 1
		// and controls stay inverted; at t=8 it reaches 0 and direction returns to 1.
		if (collectCount <= 0)
		{
			bowlingBall.controlDirection = 1;
			collectCount = 0;
		}
		UnityEngine.Object.Destroy(this.gameObject);
		yield break;
	}
	
	public override void Main()
	{
	}
}
