/// <summary>
/// Two game modes: regular is 0 and timed is 1.
/// </summary>
[System.Serializable]
public enum eGameModes
{
	GAME_MODE_REGULAR = 0,
	GAME_MODE_TIMED = 1,
}
