/*
 * Holds one level's achievement titles, descriptions and earned flags in three parallel arrays,
 * and draws them as a read-only checklist. Start allocates the arrays, fetches the GameManager
 * singleton and fills the table for the current level. SetLevel clears every slot and refills it
 * through AddAchievement, which writes at the shared index cursor and asks the GameManager whether
 * that slot was earned. Draw uses GUILayout, so it belongs in an OnGUI pass.
 */
using UnityEngine;
using System;

[Serializable]
public class AchievementsTable : MonoBehaviour
{
	public GUIStyle toggleStyle;
	/// <summary>
	/// Parallel arrays indexed by each achievement's position within the level. Start replaces them
	/// with new arrays, so any values set in the Inspector are discarded.
	/// </summary>
	public string[] names; 
	public string[] desc;
	public bool[] achieved;
	
	/// <summary>
	/// Set when the component is constructed; every array size and loop bound in this class uses
	/// this count.
	/// </summary>
	private int maxCount = GameManager.ACHIEVEMENTS_PER_LEVEL;
	/// <summary>
	/// Next free slot for AddAchievement. SetLevel resets it to 0 so each level refills from the
	/// first slot.
	/// </summary>
	private int index = 0;
	
	private GameManager gameManager;
	
	public void  Start ()
	{
		this.names = new string[maxCount];
		this.desc = new string[maxCount];
		this.achieved = new bool[maxCount];
		gameManager = GameManager.GetInstance();
		// The arrays and gameManager must exist before this call, so SetLevel or AddAchievement
		// called before Start fails on null references.
		SetLevel(gameManager.GetLevel());
	}

	public void SetLevel (int level)
	{
		this.index = 0;
		for (int i = 0; i < this.maxCount; i++)
		{
			this.names[i] = String.Empty;
			this.desc[i] = String.Empty;
			this.achieved[i] = false;
		}
		// Levels 1 to 10 each add five entries; any other level leaves the table empty and Draw
		// shows nothing. If maxCount is below five, AddAchievement drops the extra entries; above
		// five, the remaining slots stay empty.
		if (level ==  1)
		{
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_1_1, MenuStrings.STR_ACHIVEMENT_DESC_1_1);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_1_2, MenuStrings.STR_ACHIVEMENT_DESC_1_2);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_1_3, MenuStrings.STR_ACHIVEMENT_DESC_1_3);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_1_4, MenuStrings.STR_ACHIVEMENT_DESC_1_4);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_1_5, MenuStrings.STR_ACHIVEMENT_DESC_1_5);
		}
		else if (level ==  2)
		{
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_2_1, MenuStrings.STR_ACHIVEMENT_DESC_2_1);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_2_2, MenuStrings.STR_ACHIVEMENT_DESC_2_2);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_2_3, MenuStrings.STR_ACHIVEMENT_DESC_2_3);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_2_4, MenuStrings.STR_ACHIVEMENT_DESC_2_4);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_2_5, MenuStrings.STR_ACHIVEMENT_DESC_2_5);
		}
		else if (level ==  3)
		{
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_3_1, MenuStrings.STR_ACHIVEMENT_DESC_3_1);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_3_2, MenuStrings.STR_ACHIVEMENT_DESC_3_2);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_3_3, MenuStrings.STR_ACHIVEMENT_DESC_3_3);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_3_4, MenuStrings.STR_ACHIVEMENT_DESC_3_4);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_3_5, MenuStrings.STR_ACHIVEMENT_DESC_3_5);
		}
		else if (level ==  4)
		{
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_4_1, MenuStrings.STR_ACHIVEMENT_DESC_4_1);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_4_2, MenuStrings.STR_ACHIVEMENT_DESC_4_2);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_4_3, MenuStrings.STR_ACHIVEMENT_DESC_4_3);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_4_4, MenuStrings.STR_ACHIVEMENT_DESC_4_4);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_4_5, MenuStrings.STR_ACHIVEMENT_DESC_4_5);
		}
		else if (level ==  5)
		{
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_5_1, MenuStrings.STR_ACHIVEMENT_DESC_5_1);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_5_2, MenuStrings.STR_ACHIVEMENT_DESC_5_2);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_5_3, MenuStrings.STR_ACHIVEMENT_DESC_5_3);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_5_4, MenuStrings.STR_ACHIVEMENT_DESC_5_4);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_5_5, MenuStrings.STR_ACHIVEMENT_DESC_5_5);
		}
		else if (level ==  6)
		{
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_6_1, MenuStrings.STR_ACHIVEMENT_DESC_6_1);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_6_2, MenuStrings.STR_ACHIVEMENT_DESC_6_2);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_6_3, MenuStrings.STR_ACHIVEMENT_DESC_6_3);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_6_4, MenuStrings.STR_ACHIVEMENT_DESC_6_4);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_6_5, MenuStrings.STR_ACHIVEMENT_DESC_6_5);			
		}
		else if (level ==  7)
		{
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_7_1, MenuStrings.STR_ACHIVEMENT_DESC_7_1);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_7_2, MenuStrings.STR_ACHIVEMENT_DESC_7_2);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_7_3, MenuStrings.STR_ACHIVEMENT_DESC_7_3);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_7_4, MenuStrings.STR_ACHIVEMENT_DESC_7_4);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_7_5, MenuStrings.STR_ACHIVEMENT_DESC_7_5);			
		}
		else if (level ==  8)
		{
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_8_1, MenuStrings.STR_ACHIVEMENT_DESC_8_1);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_8_2, MenuStrings.STR_ACHIVEMENT_DESC_8_2);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_8_3, MenuStrings.STR_ACHIVEMENT_DESC_8_3);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_8_4, MenuStrings.STR_ACHIVEMENT_DESC_8_4);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_8_5, MenuStrings.STR_ACHIVEMENT_DESC_8_5);
		}
		else if (level ==  9)
		{
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_9_1, MenuStrings.STR_ACHIVEMENT_DESC_9_1);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_9_2, MenuStrings.STR_ACHIVEMENT_DESC_9_2);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_9_3, MenuStrings.STR_ACHIVEMENT_DESC_9_3);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_9_4, MenuStrings.STR_ACHIVEMENT_DESC_9_4);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_9_5, MenuStrings.STR_ACHIVEMENT_DESC_9_5);
		}
		else if (level ==  10)
		{
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_10_1, MenuStrings.STR_ACHIVEMENT_DESC_10_1);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_10_2, MenuStrings.STR_ACHIVEMENT_DESC_10_2);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_10_3, MenuStrings.STR_ACHIVEMENT_DESC_10_3);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_10_4, MenuStrings.STR_ACHIVEMENT_DESC_10_4);
			AddAchievement(MenuStrings.STR_ACHIVEMENT_TITLE_10_5, MenuStrings.STR_ACHIVEMENT_DESC_10_5);
		}
	}

	public void Draw ()
	{
		GUILayout.BeginVertical();
		for (int i = 0; i < this.maxCount; i++)
		{
			// Empty titles mark unused slots, so an entry whose title is empty is never drawn.
			if (this.names[i] != String.Empty)
			{
				GUILayout.BeginHorizontal();
				// The value Toggle returns is discarded, so clicking never changes achieved; the
				// checkbox only shows the stored state.
				GUILayout.Toggle(this.achieved[i], this.names[i], this.toggleStyle);
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
				// Indents the description past the checkbox so it lines up with the title text.
				// For example, a 24-pixel-wide background texture gives 24 + 8 = 32 pixels of
				// space. This requires toggleStyle to have a normal background texture.
				GUILayout.Space(this.toggleStyle.normal.background.width + 8);
				GUILayout.Label(this.desc[i]);
				GUILayout.EndHorizontal();
				GUILayout.Space(6);
			}
		}
		GUILayout.EndVertical();
	}

	public void AddAchievement (String name, String nextDesc)
	{
		// Calls made once all maxCount slots are filled are ignored.
		if (this.index < this.maxCount)
		{
			this.names[this.index] = name;
			this.desc[this.index] = nextDesc;
			// The earned flag is looked up for the GameManager's current level rather than the
			// level passed to SetLevel. Because the slot index is used as the achievement number,
			// the order of the AddAchievement calls decides which stored flag each title shows.
			this.achieved[this.index] = gameManager.GetAchievement(gameManager.GetLevel(), this.index);
			this.index++;
		}
	}
	
}
