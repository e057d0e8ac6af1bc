/// <summary>
/// Pickup item kinds from 0 to 5, where 0 is ITEM_EMPTY.
/// </summary>
[System.Serializable]
public enum ePickupItems {
	ITEM_EMPTY = 0,
	ITEM_BOMB = 1,
	ITEM_SCALE = 2,
	ITEM_HOVER = 3,
	ITEM_SPEEDUP = 4,
	ITEM_JUMP = 5,
}
