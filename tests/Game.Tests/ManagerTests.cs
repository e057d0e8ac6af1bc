/*
 * Exercises GameManager's PlayerPrefs storage and PlayerData's score through real components built
 * in the test host. Each test builds its objects inside Host.Build and lets a frame pass so they
 * start. It then drives GameManager directly and checks either what the GUI drew, through Shown,
 * or what the components' fields hold. PlayerPrefs.DeleteAll shows every setting falling back to
 * its default.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>GameManager's storage and PlayerData's byte-swapped score, through the scripts that read them.</summary>
public class ManagerTests : GameTest
{
	/// <summary>
	/// Calls draw from OnGUI so both tables render in the same GUI pass that Shown reads; draw is
	/// assigned in the same Build callback that adds the component, before any frame runs.
	/// </summary>
	private class Drawer : MonoBehaviour
	{
		public Action draw;
		public void OnGUI() { draw(); }
	}

	[Fact]
	public void YourBestKeepsTheHigherScoreAndTheLowerTime()
	{
		HighScoreTable regular = null, timed = null;
		Host.Build(() =>
		{
			GameObject go = new GameObject("Tables");
			regular = go.AddComponent<HighScoreTable>();
			// Each table gets a named style, so the bracketed style name in Shown tells the
			// regular best apart from the timed one.
			regular.yourHighScoreStyle = new GUIStyle { name = "best" };
			timed = go.AddComponent<HighScoreTable>();
			timed.yourHighScoreStyle = new GUIStyle { name = "bestTime" };
			timed.convertToTime = true;
			go.AddComponent<Drawer>().draw = () => { regular.Draw(); timed.Draw(); };
		});
		Frames(1);
		GameManager manager = GameManager.GetInstance();
		manager.SetLevel(2);
		// Regular 500 then 300 keeps the higher 500. Timed 95.5 then 100 keeps the lower 95.5,
		// drawn as 1:35.50 because 95.5 s is 1 minute 35.5 seconds.
		manager.EnterHighScore(2, 500, false);
		manager.EnterHighScore(2, 300, false);
		manager.EnterHighScore(2, 95.5f, true);
		manager.EnterHighScore(2, 100, true);
		regular.SetTable(2);
		timed.SetTable(102);
		// One more frame so OnGUI draws the tables after SetTable.
		Frames(1);
		Assert.True(Shown("Label \"500\" [best]"));
		Assert.True(Shown("Label \"1:35.50\" [bestTime]"));
		// Level 3 was never entered, so its regular best reads 0.
		Assert.Equal(0, manager.GetHighScore(3, false));
	}

	[Fact]
	public void AnAchievementShowsForItsLevelOnly()
	{
		AchievementsTable table = null;
		Host.Build(() => table = new GameObject("Achievements").AddComponent<AchievementsTable>());
		Frames(1);
		GameManager manager = GameManager.GetInstance();
		manager.AddAchievement(2, 1);
		manager.SetLevel(2);
		table.SetLevel(2);
		// Achievement 1 of level 2 lights only index 1 of the five slots; the same table set to
		// level 3 shows none.
		Assert.Equal(new[] { false, true, false, false, false }, table.achieved);
		manager.SetLevel(3);
		table.SetLevel(3);
		Assert.DoesNotContain(true, table.achieved);
	}

	[Fact]
	public void Level10OpensOnlyOnceLevels1To9AreComplete()
	{
		MainMenu menu = null;
		Host.Build(() =>
		{
			menu = new GameObject("MainMenu").AddComponent<MainMenu>();
			menu.level10Thumb = new GameObject("Thumb");
			menu.level10Thumb.AddComponent<MeshRenderer>();
			menu.level10Locked = new Texture2D(8, 8) { name = "locked" };
			menu.level10Unlocked = new Texture2D(8, 8) { name = "unlocked" };
		});
		// Levels 1 to 8 leave level 10 locked with the locked texture on the thumbnail; completing
		// level 9 flips both.
		for (int level = 1; level <= 8; level++) GameManager.GetInstance().LevelComplete(level);
		menu.SetLevel10();
		Assert.False(menu.level10);
		Assert.Same(menu.level10Locked, menu.level10Thumb.renderer.material.mainTexture);
		GameManager.GetInstance().LevelComplete(9);
		menu.SetLevel10();
		Assert.True(menu.level10);
		Assert.Same(menu.level10Unlocked, menu.level10Thumb.renderer.material.mainTexture);
	}

	[Fact]
	public void SettingsComeBackToTheirDefaultsAfterDeleteAll()
	{
		GameManager manager = GameManager.GetInstance();
		manager.SetSoundEffects(false);
		manager.SetMusic(false);
		manager.SetVolume(0.25f);
		manager.SetLevel(4);
		// SetVolume applies straight to AudioListener.
		Assert.Equal(0.25f, AudioListener.volume);
		PlayerPrefs.DeleteAll();
		// After DeleteAll each getter returns its default: both sounds on, volume 1 and level 1.
		// The listener is checked only after GetVolume has been read.
		Assert.True(manager.GetSoundEffects());
		Assert.True(manager.GetMusic());
		Assert.Equal(1, manager.GetVolume());
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, manager.GetLevel());
	}

	[Fact]
	public void PointsReadBackAsTheirSumAndTheTimeBonus()
	{
		PlayerData.ResetLevelData();
		PlayerData.AddPoints(10);
		PlayerData.AddPoints(10);
		PlayerData.AddPoints(500);
		// Three additions sum to 520, but the raw secureScore field must not hold 520 itself; only
		// GetScore gives back the plain value. The time bonus is compared to three decimal places.
		Assert.Equal(520, PlayerData.GetScore());
		Assert.NotEqual(520, PlayerData.secureScore);
		Assert.Equal(2.6f, PlayerData.GetTimeBonus(), 3);
	}
}
