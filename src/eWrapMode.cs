/// <summary>
/// Wrap modes: ONCE is 0 and LOOP is 1.
/// </summary>
[System.Serializable]
public enum eWrapMode {
	ONCE = 0,
	LOOP = 1,
}
