/*
 * Awards points and a coin when the ball touches it, notifying its optional `PickupGroup` so group
 * bonuses can be counted. At Start each coin adds itself to the level's coin total, and it starts
 * the inherited distance check itself.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PickupCoin : ObjectBase
{
	public int pointAmount;
	
	public PickupCoin()
	{
		pointAmount = 10;
	}
	
	public override void Start()
	{
		StartCoroutine_Auto(checkDistance());
		// Runs once per coin placed in the level, so the total reflects every coin present at
		// load.
		PlayerData.totalLevelCoinCount++;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!entered && other.gameObject.tag == "Player")
		{
			entered = true;
			PlayerData.AddPoints(pointAmount);
			if (pickupGroup)
			{
				// Lets the group count this coin toward its all-collected bonus.
				pickupGroup.ItemCollected();
			}
			var shader = (BallShader)other.gameObject.GetComponent(typeof(BallShader));
			shader.CoinPickup();
			var bowlingBall = (BowlingBall)other.gameObject.GetComponent(typeof(BowlingBall));
			bowlingBall.StartCoroutine_Auto(bowlingBall.emitPickupParticle());
			if (GameManager.GetInstance().GetSoundEffects())
			{
				this.audio.Play();
			}
			ParticleEffect();
			PlayerData.AddCoin();
			enableDistancing = false;
			this.renderer.enabled = false;
			// Kept three seconds so its sound can play; the component itself is removed at once so
			// the coin cannot be collected twice.
			UnityEngine.Object.Destroy(this.gameObject, 3);
			UnityEngine.Object.Destroy(this);
		}
	}
	
	public override void Main()
	{
	}
}
