/*
 * Gives a ball tagged Player a single push of 2 units of velocity along this object's local -Z
 * when it enters the trigger, then removes the script.
 */
using System;
using UnityEngine;

[Serializable]
public class RaccoonPush : MonoBehaviour 
{ 
	private float pushForce = 2;
	
	public void OnTriggerEnter(Collider other)
	{
	  if(other.gameObject.tag == "Player")
	  {
        BowlingBall otherBallScript = (BowlingBall)other.gameObject.GetComponent(typeof(BowlingBall));
              
        otherBallScript.rigidbody.AddForce(transform.TransformDirection(new Vector3(0, 0, -1 )) * pushForce, ForceMode.VelocityChange);
        // Only this component is removed, so the game object stays.
        Destroy (this);
	  }
	}
	
	public void Main() {}
}
