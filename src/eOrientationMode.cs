/// <summary>
/// Orientation modes: NODE is 0 and TANGENT is 1.
/// </summary>
[System.Serializable]
public enum eOrientationMode
{
	NODE = 0,
	TANGENT = 1,
}
