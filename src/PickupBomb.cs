/*
 * Gives the player a bomb item when the ball touches it, plays the image and particle effects and
 * the sound, and hides the pickup.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PickupBomb : ObjectBase
{
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!entered && other.gameObject.tag == "Player")
		{
			entered = true;
			PlayerData.AddPickupItem((int)ePickupItems.ITEM_BOMB);
			ImageEffect(other.gameObject.transform.position);
			ParticleEffect();
			if (GameManager.GetInstance().GetSoundEffects())
			{
				this.audio.Play();
			}
			enableDistancing = false;
			this.renderer.enabled = false;
			// The object lingers three seconds so its audio can finish, while removing this
			// component at once stops any further pickup.
			UnityEngine.Object.Destroy(this.gameObject, 3);
			UnityEngine.Object.Destroy(this);
		}
	}
	
	public override void Main()
	{
	}
}
