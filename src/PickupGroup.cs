/*
 * Tracks a set of coins that report to it and pays a bonus when all of them are collected within
 * the same run. Each coin calls `ItemCollected`; when the count reaches `itemTotal` in the run
 * where the first coin was taken, it adds bonus points, bumps the collected-group counters, spawns
 * an optional effect, grants level-specific achievements and destroys itself.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PickupGroup : MonoBehaviour
{
	public int bonusPointAmount;
	/// <summary>
	/// Number collected so far; compared against `itemTotal`, which must be set above zero or
	/// collections are ignored.
	/// </summary>
	public int itemCount;
	public int itemTotal;
	public GameObject bonusEffect;
	/// <summary>
	/// Run number of the first collection; -1 means nothing collected yet.
	/// </summary>
	public int startRunNumber;
	public bool achievement;
	
	public PickupGroup()
	{
		bonusPointAmount = 0;
		itemCount = 0;
		itemTotal = 0;
		startRunNumber = -1;
		achievement = false;
	}
	
	public virtual void ItemCollected()
	{
		if (itemTotal > 0)
		{
			itemCount++;
			var runNumber = PlayerData.runNumber;
			if (startRunNumber == -1)
			{
				startRunNumber = runNumber;
			}
			// With itemTotal 3 and the first coin taken in run 2, the bonus pays only if the third
			// coin also comes in run 2; after that the count passes 3 and this exact match never
			// occurs again.
			if (itemCount == itemTotal && startRunNumber == runNumber)
			{
				PlayerData.AddPoints(bonusPointAmount);
				PlayerData.coinGroupCollectedCount++;
				if (bonusEffect)
				{
					Instantiate(bonusEffect);
				}
				var level = GameManager.GetInstance().GetLevel();
				// Special groups count separately and unlock achievements when a level-specific
				// number of them (2 or 3) is reached.
				if (achievement)
				{
					PlayerData.specialGroupCollectedCount++;
					if (level == 8 && PlayerData.specialGroupCollectedCount == 2)
					{
						GameManager.GetInstance().AddAchievement(level, (int)eAchievements.ACHIEVEMENT_OTHER_2);
					}
					if (level == 9 && PlayerData.specialGroupCollectedCount == 3)
					{
						GameManager.GetInstance().AddAchievement(level, (int)eAchievements.ACHIEVEMENT_OTHER_2);
					}
					if (level == 4 && PlayerData.specialGroupCollectedCount == 2)
					{
						GameManager.GetInstance().AddAchievement(level, (int)eAchievements.ACHIEVEMENT_OTHER_1);
					}
					if (level == 6 && PlayerData.specialGroupCollectedCount == 3)
					{
						GameManager.GetInstance().AddAchievement(level, (int)eAchievements.ACHIEVEMENT_OTHER_2);
					}
				}
				if (level == 1)
				{
					GameManager.GetInstance().AddAchievement(level, (int)eAchievements.ACHIEVEMENT_OTHER_1);
				}
				else if (level == 2 && PlayerData.coinGroupCollectedCount == 3)
				{
					GameManager.GetInstance().AddAchievement(level, (int)eAchievements.ACHIEVEMENT_OTHER_1);
				}
				UnityEngine.Object.Destroy(this.gameObject);
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
