/// <summary>
/// Keeps a five-entry top score list per level in PlayerPrefs. SetData builds the level's key
/// prefixes and loads the saved entries; on first use it writes built-in defaults instead. It then
/// renders the entries into scoreData as one "name&lt;TAB&gt;score" line each, which HighScoreTable
/// parses. SubmitScore inserts a score in rank order, shifting lower entries down, and writes all
/// five slots back. Timed levels store a large constant minus the time in hundredths of a second,
/// so a faster time gives a larger stored value and ranks higher.
/// </summary>
[System.Serializable()]
public class LocalHighScore {
	/// <summary>
	/// SetScores writes indices 0 to 4 directly, so this must stay at least 5.
	/// </summary>
	public static int TOP_COUNT = 5;
	public static int YOU_ID = 100;
	public string[] topNames;
	public int[] topScores;
	public int curLevel;
	public string scoreKey;
	public string nameKey;
	public string scoreData;

	public LocalHighScore() {
		scoreData = System.String.Empty;
	}

	public void SetData(int level) {
		curLevel = level;
		topScores = new int[LocalHighScore.TOP_COUNT];
		topNames = new string[LocalHighScore.TOP_COUNT];
		// Each slot's key is this prefix plus the slot index; for example, level 3 slot 2 uses "3"
		// + PREF_LOCAL_SCORE + "2".
		scoreKey = curLevel + PrefStrings.PREF_LOCAL_SCORE;
		nameKey = curLevel + PrefStrings.PREF_LOCAL_NAME;
		GetScoreData();
		SetScoreString();
		return;
	}

	private void SetScoreString() {
		this.scoreData = System.String.Empty;
		int i = 0;
		while (i < TOP_COUNT) {
			// Default names are stored as "0" to "4" and shown through GetName as difficulty
			// labels, while player names pass through unchanged.
			this.scoreData += GetName(topNames[i]) + "\t";
			this.scoreData += topScores[i] + "\n";
			i++;
		}
		return;
	}

	public void SubmitScore(int score, string submitName) {
		int i = 0;
		while (i < LocalHighScore.TOP_COUNT) {
			// Using <= places a new score above an existing equal one. For example, with 7000,
			// 6000, 4500, 3500, 2500 a submit of 5000 stops at i = 2 and gives 7000, 6000, 5000,
			// 4500, 3500, dropping 2500.
			if (topScores[i] <= score) {
				for (int j = LocalHighScore.TOP_COUNT - 1; j > i; j--) {
					topScores[j] = topScores[j - 1];
					topNames[j] = topNames[j - 1];
				}
				topScores[i] = score;
				topNames[i] = submitName;
				break;
			}
			i++;
		}
		// Saving runs even when the score ranked below every entry and nothing changed.
		SaveScores();
		return;
	}

	private void SaveScores() {
		int i = 0;
		while (i < LocalHighScore.TOP_COUNT) {
			UnityEngine.PlayerPrefs.SetInt(scoreKey + i, topScores[i]);
			UnityEngine.PlayerPrefs.SetString(nameKey + i, topNames[i]);
			i++;
		}
		return;
	}

	public void GetScoreData() {
		// Only slot 0 is checked because SaveScores writes every slot together.
		if (UnityEngine.PlayerPrefs.HasKey(scoreKey + "0")) {
			int i = 0;
			while (i < LocalHighScore.TOP_COUNT) {
				topScores[i] = UnityEngine.PlayerPrefs.GetInt(scoreKey + i);
				topNames[i] = UnityEngine.PlayerPrefs.GetString(nameKey + i);
				i++;
			}
		}
		else {
			// Levels without a case in GetDefaultScores keep the zeros of the freshly allocated
			// array.
			GetDefaultScores(curLevel, topScores);
			int i = 0;
			while (i < LocalHighScore.TOP_COUNT) {
				// Ids are stored instead of labels; GetName turns them into labels when scoreData
				// is built.
				topNames[i] = System.String.Empty + i;
				i++;
			}
			// Saving the defaults makes the next load for this level take the PlayerPrefs branch.
			SaveScores();
		}
		return;
	}

	private string GetName(string id) {
		if (id == "0") return "Champion";
		else if (id == "1") return "Hard";
		else if (id == "2") return "Medium";
		else if (id == "3") return "Easy";
		else if (id == "4") return "Really Easy";
		else return id;
	}

	private int[] GetDefaultScores(int level, int[] scores) {
		if (level == 1) SetScores(scores, 7000, 6000, 4500, 3500, 2500);
		else if (level == 101) {
			// Timed levels are the plain level plus 100. Each default is the constant minus a time
			// in seconds times 100; here the best is 90 seconds and the worst is 115.
			SetScores(scores, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 90 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 100 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 105 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 110 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 115 * 100);
		}
		else if (level == 2) SetScores(scores, 7000, 6000, 4500, 3500, 2500);
		else if (level == 102) {
			SetScores(scores, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 100 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 110 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 115 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 130 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 140 * 100);
		}
		else if (level == 3) SetScores(scores, 5000, 4000, 3000, 2000, 1500);
		else if (level == 103) {
			SetScores(scores, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 125 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 130 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 140 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 145 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 150 * 100);
		}
		else if (level == 4) SetScores(scores, 6000, 5000, 3500, 2500, 1500);
		else if (level == 104) {
			SetScores(scores, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 105 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 110 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 115 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 120 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 125 * 100);
		}
		else if (level == 5) SetScores(scores, 7000, 6000, 4500, 3000, 2000);
		else if (level == 105) {
			SetScores(scores, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 95 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 105 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 110 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 115 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 120 * 100);
		}
		else if (level == 6) SetScores(scores, 6000, 5000, 4000, 3000, 2000);
		else if (level == 106) {
			SetScores(scores, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 100 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 105 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 110 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 115 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 120 * 100);
		}
		else if (level == 7) SetScores(scores, 6000, 5000, 4000, 3000, 2500);
		else if (level == 107) {
			SetScores(scores, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 70 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 80 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 90 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 100 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 110 * 100);
		}
		else if (level == 8) SetScores(scores, 3500, 3000, 2500, 2000, 1500);
		else if (level == 108) {
			SetScores(scores, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 85 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 90 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 100 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 110 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 120 * 100);
		}
		else if (level == 9) SetScores(scores, 3500, 3000, 2500, 2000, 1500);
		else if (level == 109) {
			SetScores(scores, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 120 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 125 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 130 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 135 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 140 * 100);
		}
		else if (level == 10) SetScores(scores, 5000, 4500, 4000, 3000, 2000);
		else if (level == 110) {
			SetScores(scores, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 100 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 105 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 110 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 120 * 100, GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - 130 * 100);
		}
		// Returns the same array it was given, filled in place.
		return scores;
	}

	private void SetScores(int[] scores, int one, int two, int three, int four, int five) {
		// Writes indices 0 to 4 directly, so scores must hold at least five entries.
		scores[0] = one;
		scores[1] = two;
		scores[2] = three;
		scores[3] = four;
		scores[4] = five;
		return;
	}
}
