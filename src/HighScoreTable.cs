/// <summary>
/// Shows a per-level leaderboard of up to ten rows, plus the player's own best, using Unity's
/// GUILayout. Start must run first because it creates the row arrays and the LocalHighScore store.
/// SetTable then clears the rows, loads the level's saved table and fetches the best score. The
/// next Draw parses the store's tab-and-newline text into rows once and lays them out. With
/// convertToTime set, stored values are turned back into formatted times.
/// </summary>
[System.Serializable()]
public class HighScoreTable : UnityEngine.MonoBehaviour {
	public bool convertToTime;
	public string[] positions;
	public string[] names;
	public string[] scores;
	public UnityEngine.GUIStyle yourHighScoreStyle;
	private int maxCount = 10;
	private int index;
	private LocalHighScore localHighScore;
	/// <summary>
	/// Set once the rows have been parsed, so later Draw calls reuse them instead of parsing again;
	/// ClearScores resets it.
	/// </summary>
	private bool dataSet;
	private string yourHighScore;

	public void Start() {
		localHighScore = new LocalHighScore();
		positions = new string[this.maxCount];
		names = new string[this.maxCount];
		scores = new string[this.maxCount];
		index = 0;
		ClearScores();
		return;
	}

	public void SetTable(int level) {
		ClearScores();
		localHighScore.SetData(level);
		float bestScore = GameManager.GetInstance().GetHighScore(GameManager.GetInstance().GetLevel(), convertToTime);
		yourHighScore = bestScore.ToString();
		if (convertToTime) yourHighScore = GameManager.GetTimeFormated(bestScore);
		return;
	}

	public void Draw() {
		if (!dataSet) {
			SetPlayerData(localHighScore.scoreData);
			dataSet = true;
		}
		UnityEngine.GUILayout.BeginVertical();
		int i = 0;
		while (i < maxCount) {
			UnityEngine.GUILayout.BeginHorizontal();
			// Rows never filled keep an empty name and draw as empty horizontal groups.
			if (names[i] != System.String.Empty) {
				UnityEngine.GUILayout.Label(positions[i], UnityEngine.GUILayout.Width(18));
				UnityEngine.GUILayout.Label(names[i], UnityEngine.GUILayout.Width(96));
				UnityEngine.GUILayout.Label(scores[i], UnityEngine.GUILayout.Width(80));
			}
			UnityEngine.GUILayout.EndHorizontal();
			i++;
		}
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.Label(MenuStrings.STR_YOUR_BEST, yourHighScoreStyle, UnityEngine.GUILayout.Width(118));
		UnityEngine.GUILayout.Label(yourHighScore, yourHighScoreStyle, UnityEngine.GUILayout.Width(75));
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.EndVertical();
		return;
	}

	public void SetPlayerData(string str) {
		string[] lines = str.Split('\n');
		int i = 0;
		while (i < lines.Length) {
			if (lines[i].Length > 0) {
				string[] nameAndScore = lines[i].Split('\t');
				// The position comes from the line's index plus one, so the first line ranks 1.
				if (nameAndScore.Length == 2) AddPlayerScore(System.String.Empty + (i + 1), nameAndScore[0], nameAndScore[1]);
			}
			i++;
		}
		return;
	}

	public void AddPlayerScore(string position, string name, string score) {
		if (index < maxCount) {
			positions[index] = position;
			names[index] = name;
			scores[index] = score;
			if (convertToTime) {
				float storedScore = int.Parse(score);
				// Timed scores are stored as the magic number minus hundredths of a second, so a
				// stored value of the magic number minus 9000 gives 90 seconds.
				float seconds = (GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - storedScore) / 100;
				scores[index] = GameManager.GetTimeFormated(seconds);
			}
			index++;
		}
		return;
	}

	public void ClearScores() {
		int i = 0;
		while (i < maxCount) {
			positions[i] = System.String.Empty;
			names[i] = System.String.Empty;
			scores[i] = System.String.Empty;
			i++;
		}
		index = 0;
		dataSet = false;
		return;
	}
}
