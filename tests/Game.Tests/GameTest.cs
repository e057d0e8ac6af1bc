using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty PlayerPrefs store, a fresh engine and the example's scenes
/// registered, and drives frames with the stand-in's fixed frame time.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs"));
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		GameManager.GetInstance().gameMode = 0;
		GameManager.GetInstance().levelSceneName = null;
	}

	public void Dispose()
	{
		Host.Reset();
		File.Delete(PlayerPrefs.Path);
	}

	protected static GameObject Find(string path) { return Host.Find(path); }

	protected static T Get<T>(string path) where T : Component { return Host.Find(path).GetComponent<T>(); }

	protected static void Frames(int count) { Host.Frames(count); }

	protected static void Seconds(float seconds) { Host.Seconds(seconds); }

	/// <summary>Presses a key and runs the frame that sees it.</summary>
	protected static void Key(string name)
	{
		Host.PressKey(name);
		Host.Frame();
	}

	/// <summary>Clicks a GUI control by its text or style name and runs the frame that answers it.</summary>
	protected static void Click(string id)
	{
		GUIHost.Click(id);
		Host.Frame();
	}

	protected static bool Shown(string text) { return GUIHost.Transcript.Any(line => line.Contains(text)); }

	/// <summary>The ball enters the object's trigger.</summary>
	protected static void Enter(string path) { Host.Trigger(Find(path), Find("Ball")); }

	/// <summary>Loads a level layout as MainMenu.LoadScene does, waits out the intro and starts with SPACE.</summary>
	protected static void StartLevel(int level = 1, int mode = 0)
	{
		GameManager.GetInstance().SetLevel(level);
		GameManager.GetInstance().gameMode = mode;
		GameManager.GetInstance().levelSceneName = Scenes.Levels[level - 1];
		Host.Load(Scenes.Levels[level - 1]);
		Frames(2);
		Key("space");
		Frames(2);
	}
}
