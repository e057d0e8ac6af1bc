/*
 * Removes its own component the first time the player enters the trigger, so it reacts only once.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RaccoonEnterTrigger : MonoBehaviour
{
	public RaccoonFly raccoon;
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			Destroy(this);
		}
	}
	
	public virtual void Main()
	{
	}
}
