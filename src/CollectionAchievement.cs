/*
 * Counts instances across a scene through shared static counters and grants an achievement for the
 * current level once a Player or Snowman has touched every instance.
 */
using System;
using UnityEngine;

[Serializable]
public class CollectionAchievement : MonoBehaviour
{
	public static int itemCount;

	public static int collectCount;

	public eAchievements achievementID;

	public CollectionAchievement()
	{
		achievementID = eAchievements.ACHIEVEMENT_OTHER_1;
	}

	public virtual void Awake()
	{
		itemCount = 0;
	}

	public virtual void Start()
	{
		itemCount = checked(itemCount + 1);
		collectCount = 0;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Snowman")
		{
			collectCount = checked(collectCount + 1);
			if (collectCount == itemCount)
			{
				GameManager.GetInstance().AddAchievement(GameManager.GetInstance().GetLevel(), (int)achievementID);
			}
			// Removes only this component, so the same item cannot count twice.
			Destroy(this);
		}
	}

	public virtual void Main()
	{
	}
}
