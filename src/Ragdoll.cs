/*
 * Holds every child rigidbody kinematic until a Player-tagged object enters. Then it awards
 * pointAmount points, hands the children over to physics and removes itself, so it scores once.
 */
using System;
using UnityEngine;

[Serializable]
public class Ragdoll : MonoBehaviour 
{ 
	public int pointAmount = 50;
	
	public void Start()
	{
	  SetChildrenKinematicRecursive(transform.gameObject, true);
	}
	
	public void OnTriggerEnter(Collider other)
	{
	  if(other.gameObject.tag == "Player")
	  {
		PlayerData.AddPoints(pointAmount);  
		
		SetChildrenKinematicRecursive(transform.gameObject, false);
		Destroy(this);
	  }
	}
	
	/// <summary>
	/// Visits all descendants depth-first, not the root itself, and changes only those that have a
	/// rigidbody.
	/// </summary>
	public static void SetChildrenKinematicRecursive(GameObject nextGameObject, bool kinematic)
	{
	  for (int a = 0; a < nextGameObject.transform.childCount; a++)
	  {
	    GameObject go = nextGameObject.transform.GetChild(a).gameObject;
	    
		if(go.rigidbody)
		  go.rigidbody.isKinematic = kinematic;
		
		SetChildrenKinematicRecursive(go.gameObject, kinematic);
	  }
	}
	
	public void Main() {}
}
