/// <summary>
/// Sheep types: STANDING is 0 and RUN_WHEN_CLOSE is 1.
/// </summary>
[System.Serializable]
public enum eSheepType {
	STANDING = 0,
	RUN_WHEN_CLOSE = 1,
}
