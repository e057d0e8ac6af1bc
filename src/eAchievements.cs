/// <summary>
/// Achievement identifiers, numbered explicitly from 0 to 4.
/// </summary>
[System.Serializable]
public enum eAchievements {
	ACHIEVEMENT_PERFECT_GAME = 0,
	ACHIEVEMENT_ALL_COINS = 1,
	ACHIEVEMENT_TIME_MODE = 2,
	ACHIEVEMENT_OTHER_1 = 3,
	ACHIEVEMENT_OTHER_2 = 4,
}
