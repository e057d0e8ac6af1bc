/*
 * Gives the player a speed-up item when the ball touches it, plays the image and particle effects
 * and optional sound, then hides and removes the pickup.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PickupSpeedup : ObjectBase
{
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!entered && other.gameObject.tag == "Player")
		{
			entered = true;
			PlayerData.AddPickupItem((int)ePickupItems.ITEM_SPEEDUP);
			ImageEffect(other.gameObject.transform.position);
			ParticleEffect();
			if (this.audio && GameManager.GetInstance().GetSoundEffects())
			{
				this.audio.Play();
			}
			enableDistancing = false;
			this.renderer.enabled = false;
			UnityEngine.Object.Destroy(this.gameObject, 3);
			UnityEngine.Object.Destroy(this);
		}
	}
	
	public override void Main()
	{
	}
}
