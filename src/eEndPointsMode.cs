/// <summary>
/// End point modes: AUTO is 0, AUTOCLOSED 1, EXPLICIT 2.
/// </summary>
[System.Serializable]
public enum eEndPointsMode {
	AUTO = 0,
	AUTOCLOSED = 1,
	EXPLICIT = 2,
}
