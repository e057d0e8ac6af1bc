/*
 * Counts objects tagged Pin that enter this trigger and grants the achievement for the current
 * level when the count reaches eight.
 */
using System;
using UnityEngine;

[Serializable]
public class PinOverEdgeAchievement : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances; each Start resets it to zero.
	/// </summary>
	public static int collectCount;

	public eAchievements achievementID;

	private int itemCount;

	public PinOverEdgeAchievement()
	{
		achievementID = eAchievements.ACHIEVEMENT_OTHER_1;
		itemCount = 8;
	}

	public virtual void Start()
	{
		collectCount = 0;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Pin")
		{
			collectCount = checked(collectCount + 1);
			if (collectCount == itemCount)
			{
				GameManager.GetInstance().AddAchievement(GameManager.GetInstance().GetLevel(), (int)achievementID);
			}
		}
	}

	public virtual void Main()
	{
	}
}
