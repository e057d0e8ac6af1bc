/// <summary>
/// Menu actions, numbered explicitly from 0 to 14, with separate regular and timed entries for
/// loading and starting a level.
/// </summary>
[System.Serializable]
public enum eActions {
	ACTION_VIEW_LEVEL = 0,
	ACTION_VIEW_OPTIONS = 1,
	ACTION_VIEW_HELP = 2,
	ACTION_VIEW_ABOUT = 3,
	ACTION_LOAD_LEVEL = 4,
	ACTION_START_LEVEL = 5,
	ACTION_LOAD_TIMED_LEVEL = 6,
	ACTION_START_TIMED_LEVEL =7,
	ACTION_MAIN_MENU = 8,
	ACTION_MORE_SCORES = 9,
	ACTION_CANCEL_LOADING = 10,
	ACTION_INCREMENT_LEVEL = 11,
	ACTION_DECREMENT_LEVEL = 12,
	ACTION_MAIN_MENU_FROM_LEVEL_VIEW = 13,
	ACTION_MAIN_MENU_FROM_ABOUT = 14,
}
