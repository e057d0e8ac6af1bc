using UnityEngine;
using System.Globalization;

/// <summary>
/// One instance for the whole run. Settings, achievements, high scores and finished levels are
/// kept in PlayerPrefs under the PrefStrings keys and read from there on every call.
/// </summary>
public class GameManager {
	public static int FINISHED_LEVELS = 10;
	public static int ACHIEVEMENTS_PER_LEVEL = 5;
	/// <summary>
	/// Larger than any time in hundredths of a second; timed tables store it minus the time.
	/// </summary>
	public static int TIMED_HIGHSCORE_MAGIC_NUMBER = 1000000;
	public static int LEVEL_3_ACHIEVEMENT_BONUS_TIME = 20;
	public static int LEVEL_7_ACHIEVEMENT_BONUS_TIME = 15;

	private static GameManager instance;

	/// <summary>
	/// Set by MainMenu.LoadScene before the level loads. gameMode is 0 regular, 1 timed.
	/// </summary>
	public string levelSceneName;
	public int gameMode;

	public static GameManager GetInstance() {
		if (instance == null) {
			instance = new GameManager();
		}
		return instance;
	}

	public bool GetSoundEffects() {
		return PlayerPrefs.GetInt(PrefStrings.PREF_SOUND_EFFECTS, 1) == 1;
	}

	public void SetSoundEffects(bool on) {
		PlayerPrefs.SetInt(PrefStrings.PREF_SOUND_EFFECTS, on ? 1 : 0);
	}

	public bool GetMusic() {
		return PlayerPrefs.GetInt(PrefStrings.PREF_MUSIC, 1) == 1;
	}

	public void SetMusic(bool on) {
		PlayerPrefs.SetInt(PrefStrings.PREF_MUSIC, on ? 1 : 0);
	}

	/// <summary>
	/// Also applies the stored volume to AudioListener.volume.
	/// </summary>
	public float GetVolume() {
		float volume = PlayerPrefs.GetFloat(PrefStrings.PREF_VOLUME, 1f);
		AudioListener.volume = volume;
		return volume;
	}

	public void SetVolume(float volume) {
		PlayerPrefs.SetFloat(PrefStrings.PREF_VOLUME, volume);
		AudioListener.volume = volume;
	}

	/// <summary>
	/// Levels are one-based.
	/// </summary>
	public int GetLevel() {
		return PlayerPrefs.GetInt(PrefStrings.PREF_LEVEL, 1);
	}

	public void SetLevel(int level) {
		PlayerPrefs.SetInt(PrefStrings.PREF_LEVEL, level);
	}

	/// <summary>
	/// id is 0 to ACHIEVEMENTS_PER_LEVEL - 1.
	/// </summary>
	public void AddAchievement(int level, int id) {
		PlayerPrefs.SetInt(AchievementKey(level, id), 1);
	}

	public bool GetAchievement(int level, int id) {
		return PlayerPrefs.GetInt(AchievementKey(level, id), 0) == 1;
	}

	private string AchievementKey(int level, int id) {
		return PrefStrings.PREF_ACHIEVEMENTS + level + "_" + id;
	}

	/// <summary>
	/// Keeps the player's best: the highest score, or in timed mode the lowest time. The first
	/// entry always counts.
	/// </summary>
	public void EnterHighScore(int level, float value, bool timed) {
		string key = HighScoreKey(level, timed);
		if (!PlayerPrefs.HasKey(key) || (timed ? value < PlayerPrefs.GetFloat(key) : value > PlayerPrefs.GetFloat(key))) {
			PlayerPrefs.SetFloat(key, value);
		}
	}

	/// <summary>
	/// 0 while there is no entry.
	/// </summary>
	public float GetHighScore(int level, bool timed) {
		return PlayerPrefs.GetFloat(HighScoreKey(level, timed), 0f);
	}

	private string HighScoreKey(int level, bool timed) {
		return (timed ? PrefStrings.PREF_HIGH_SCORE_TIMED : PrefStrings.PREF_HIGH_SCORE_REGULAR) + level;
	}

	public void LevelComplete(int level) {
		PlayerPrefs.SetInt(PrefStrings.PREF_LEVEL_COMPLETE + level, 1);
	}

	/// <summary>
	/// True once levels 1 to 9 are all complete.
	/// </summary>
	public bool IsLevel10Unlocked() {
		for (int level = 1; level <= 9; level++) {
			if (PlayerPrefs.GetInt(PrefStrings.PREF_LEVEL_COMPLETE + level, 0) != 1) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Minutes, seconds and hundredths: 90.5 gives "1:30.50" and 5.25 gives "0:05.25".
	/// </summary>
	public static string GetTimeFormated(float seconds) {
		int hundredths = (int)System.Math.Round(seconds * 100.0);
		string sign = hundredths < 0 ? "-" : "";
		hundredths = System.Math.Abs(hundredths);
		return string.Format(CultureInfo.InvariantCulture, "{0}{1}:{2:00}.{3:00}", sign, hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}
}
