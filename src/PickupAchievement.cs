/*
 * Grants the set achievement for the current level when the Player enters this trigger; destroying
 * the component afterwards stops any repeat award.
 */
using System;
using UnityEngine;

[Serializable]
public class PickupAchievement : MonoBehaviour
{
	public eAchievements achievementID;

	public PickupAchievement()
	{
		achievementID = eAchievements.ACHIEVEMENT_OTHER_1;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			GameManager.GetInstance().AddAchievement(GameManager.GetInstance().GetLevel(), (int)achievementID);
			Destroy(this);
		}
	}

	public virtual void Main()
	{
	}
}
