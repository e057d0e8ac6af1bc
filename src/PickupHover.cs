/*
 * Gives the player a hover item lasting `hoverTime` (5 by default) when the ball touches it, plays
 * effects and sound, then hides and removes the pickup.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PickupHover : ObjectBase
{
	public float hoverTime;
	
	public PickupHover()
	{
		hoverTime = 5;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!entered && other.gameObject.tag == "Player")
		{
			entered = true;
			PlayerData.AddPickupItem((int)ePickupItems.ITEM_HOVER, hoverTime, 0);
			ImageEffect(other.gameObject.transform.position);
			ParticleEffect();
			if (GameManager.GetInstance().GetSoundEffects())
			{
				this.audio.Play();
			}
			enableDistancing = false;
			this.renderer.enabled = false;
			// Delayed destroy lets the sound play; removing the component now blocks a second
			// pickup.
			UnityEngine.Object.Destroy(this.gameObject, 3);
			UnityEngine.Object.Destroy(this);
		}
	}
	
	public override void Main()
	{
	}
}
