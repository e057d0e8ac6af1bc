/*
 * Coordinates a raccoon with a cannon. When the player enters, it tells the raccoon, waits each
 * frame until the raccoon reports being in the cannon, then hides it and makes it follow the ball;
 * `CannonFired` shows the raccoon again and passes the firing on.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class RaccoonCannon : MonoBehaviour
{
	public Transform canonBarrel;
	public RaccoonFly raccoon;
	public Transform matchBarrel;
	public bool inCannon;
	
	public RaccoonCannon()
	{
		inCannon = false;
	}
	
	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			raccoon.CannonEntered();
			// Waits a frame so the raccoon can act on `CannonEntered` before being polled.
			yield return null;
			while (!raccoon.IsRaccoonInCannon())
			{
				yield return null;
			}
			inCannon = true;
			raccoon.raccoonRender.enabled = false;
			raccoon.matchTo = BowlingBall.instance.gameObject.transform;
		}
		yield break;
	}
	
	public virtual void CannonFired()
	{
		if (raccoon)
		{
			raccoon.raccoonRender.enabled = true;
			raccoon.CannonFired();
		}
	}
	
	public virtual void Main()
	{
	}
}
