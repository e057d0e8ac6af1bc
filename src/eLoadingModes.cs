/// <summary>
/// Loading modes: off is 0, then regular and timed loading.
/// </summary>
[System.Serializable]
public enum eLoadingModes
{
	LOADING_OFF = 0,
	LOADING_REG = 1,
	LOADING_TIMED = 2,
}
