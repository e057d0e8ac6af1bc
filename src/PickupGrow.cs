/*
 * Hands the player a scale item (size 2, lasting 1 by default) when the ball touches it, plays
 * effects and sound, hides the pickup and removes it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PickupGrow : ObjectBase
{
	public float scaleToSize;
	public float scaledUpTime;
	
	public PickupGrow()
	{
		scaleToSize = 2;
		scaledUpTime = 1;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!entered && other.gameObject.tag == "Player")
		{
			entered = true;
			// Passes the target scale and the time the ball stays scaled up, followed by 0.
			PlayerData.AddPickupItem((int)ePickupItems.ITEM_SCALE, scaleToSize, scaledUpTime, 0);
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
