/// <summary>
/// Menu screens, numbered 0 to 4, with the main menu first.
/// </summary>
[System.Serializable]
public enum eMenu {
	MENU_MAIN = 0,
	MENU_LEVEL_VIEW = 1,
	MENU_ABOUT_WINDOW = 2,
	MENU_HELP_WINDOW = 3,
	MENU_OPTIONS_WINDOW = 4,
}
