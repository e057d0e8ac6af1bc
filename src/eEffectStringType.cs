/// <summary>
/// Effect string kinds, numbered explicitly from 0 to 5.
/// </summary>
[System.Serializable]
public enum eEffectStringType {
	TYPE_BOMB = 0,
	TYPE_GROW = 1,
	TYPE_SHRINK = 2,
	TYPE_HOVER = 3,
	TYPE_SPEEDUP = 4,
	TYPE_JUMP = 5,
}
