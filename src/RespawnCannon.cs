/*
 * Stores a cannon's position, rotation and aim limits as a plain serializable object. SetData
 * copies them from the scene and SpawnData writes them back onto a cannon.
 */
using System;
using UnityEngine;

[Serializable]
public class RespawnCannon
{
    public Vector3 cannonPosition;
    public Quaternion cannonRotation;
    public float maxBaseRotate;
    public float maxBarrelRotate;
    public float extendSideAmount;
    
	public void SetData(GameObject rootObject, Cannon cannonObject)
	{
       // Unity's bool conversion treats a null or destroyed Cannon as false. In that case SetData
       // leaves the stored values unchanged and SpawnData leaves the scene untouched.
       if(cannonObject)
	   {
	    cannonPosition = rootObject.transform.position;
        cannonRotation = rootObject.transform.rotation;
        maxBaseRotate = cannonObject.maxBaseRotateAngle;
   	    maxBarrelRotate = cannonObject.maxBarrelRotateAngle;
        extendSideAmount = cannonObject.extendSideAmount;
	   }
	}
	
	public void SpawnData(GameObject rootObject, Cannon cannonObject)
	{
      if(cannonObject)
	  {
	    rootObject.transform.position = cannonPosition;
        rootObject.transform.rotation = cannonRotation;
        cannonObject.maxBaseRotateAngle = maxBaseRotate;
   	    cannonObject.maxBarrelRotateAngle = maxBarrelRotate;
        cannonObject.extendSideAmount = extendSideAmount;
	  }
	}
	
	public void Main() {}
}
