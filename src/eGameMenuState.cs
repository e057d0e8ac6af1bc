/// <summary>
/// Game menu states, numbered 0 to 6, from intro to timed no-qualify.
/// </summary>
[System.Serializable]
public enum eGameMenuState {
	STATE_INTRO = 0,
	STATE_PLAYING = 1,
	STATE_PAUSED = 2,
	STATE_GAME_OVER = 3,
	STATE_OUT_OF_BOUNDS = 4,
	STATE_RESPAWN = 5,
	STATE_TIMED_NO_QUALIFY = 6
}
