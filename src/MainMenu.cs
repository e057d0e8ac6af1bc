/*
 * Runs a Unity immediate-mode menu in which OnGUI draws one of five screens, chosen by
 * currentMenu. Most buttons, the arrow keys and the end of loading all pass an action code to
 * GUIEvent. GUIEvent changes selectedLevel, starts fades or slide coroutines, or loads a scene.
 * The menu shares selectedLevel with the carousel: input is dropped until carousel.dropFinished is
 * true, and if the carousel refuses a rotation, the selection is rolled back. Each screen has a
 * GUIEffects object holding its alpha and position; coroutines change these values while OnGUI
 * reads them on every pass. A level is started by going from the main screen to the level view,
 * then the loading bar, then LoadScene.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {

	public CameraBackground backGroundCam;
	
	/// <summary>
	/// Holds an eMenu value cast to int. OnGUI dispatches on it, and the transition coroutines
	/// change it.
	/// </summary>
	private int currentMenu = (int)eMenu.MENU_MAIN;
	
	public GUISkin guiSkin;
	
	public GameObject menuMusic;
	
	public GUIStyle playRegButtonStyle;
	public GUIStyle playTimedButtonStyle;
	public GUIStyle mainButtonSytle;
	
	public Texture2D regularGameTitle;
	public Texture2D timedGameTitle;
	public Texture2D achievementTitle;
	public GUIStyle loadingTextStyle;
	
	public GUIStyle whiteTextStyle;
	public GUIStyle whiteTextLeftJustStyle;
	
	public HighScoreTable regHighScoreTable;
	public HighScoreTable timedHighScoreTable;
	public AchievementsTable achievementTable;
	
	/// <summary>
	/// Scene names indexed by the zero-based selectedLevel; used both for stream progress and for
	/// LoadScene.
	/// </summary>
	public string[] levels;
	
	/// <summary>
	/// Zero-based, while GameManager's level is one-based: Start subtracts 1 and GoToViewLevel adds
	/// 1. The increment and decrement actions wrap it to keep it in 0..FINISHED_LEVELS-1.
	/// </summary>
	private int selectedLevel = 0;
	
	public GUIStyle mainStartButtonStyle;
	public GUIStyle mainLeftButtonStyle;
	public GUIStyle mainRightButtonStyle;
	public GUIStyle mainDotButtonStyle;
	public GUIStyle mainDotNotActiveStyle;
	public GUIStyle mainOptionsButtonStyle;
	public GUIStyle mainHelpButtonStyle;
	public GUIStyle mainAboutButtonStyle;
	
	/// <summary>
	/// LOADING_OFF shows the normal level view. LOADING_REG or LOADING_TIMED chooses which play box
	/// the loading bar is drawn over.
	/// </summary>
	private int showLoadingBar = (int)eLoadingModes.LOADING_OFF;
	
	private GUIEffects levelEffects = new GUIEffects();
	
	private int levelViewBoxWidth = 680;
	private int levelViewBoxHeight = 380;
	
	private GUIEffects mainEffects = new GUIEffects();
	
	/// <summary>
	/// Shared by the about, help and options windows, which all slide in and out through the same
	/// coroutines.
	/// </summary>
	private GUIEffects aboutEffects = new GUIEffects();
	private int aboutBoxWidth = 380;
	private int aboutBoxHeight = 380;
	
	/// <summary>
	/// As this alpha falls, the level-view content fades out and the loading frame fades in,
	/// because the frame is drawn at one minus this value.
	/// </summary>
	private GUIEffects loadingEffects = new GUIEffects();
	
	/// <summary>
	/// When true, OnGUI draws no menu screen at all.
	/// </summary>
	private bool isPirated = false;
	
	public bool music = true;
	/// <summary>
	/// When true, the options screen shows the reset confirmation window in place of the Reset
	/// button. It is cleared by Yes, No or leaving the screen.
	/// </summary>
	public bool resetWindow = false;
	
	public Texture2D level10Locked;
	public Texture2D level10Unlocked;
	/// <summary>
	/// Mirrors GameManager's unlock state. ACTION_VIEW_LEVEL refuses level index 9 while this is
	/// false.
	/// </summary>
	public bool level10 = false;
	public GameObject level10Thumb;
	
	public Texture2D boxTexture;
	
	public Texture2D loadingBgImage;
	public Texture2D loadingBarImage;
	
	public Texture2D aboutTitle;
	public Texture2D helpTitle;
	public Texture2D optionsTitle;
	
	public GUIStyle aboutToMenuButtonStyle;
	
	/// <summary>
	/// BeginScrollView returns the updated offset on every call, so these fields carry each
	/// window's scroll position from one frame to the next.
	/// </summary>
	Vector2 aboutScrollPosition = Vector2.zero;
	Vector2 helpScrollPosition = Vector2.zero;

	public Carousel carousel;

	// Use this for initialization
	void Start () {
		GameManager.GetInstance().GetVolume();
		
		// Plays the track only when music is enabled and the track is not already playing, so a
		// running track is not restarted.
		if (GameManager.GetInstance().GetMusic())
			if (!menuMusic.audio.isPlaying)
				menuMusic.audio.Play ();
			
		// WaitForSeconds in GoToViewLevel runs on scaled time, so the time scale must be 1 for the
		// menu's coroutines to progress.
		Time.timeScale = 1;
		
		// For example, a stored GameManager level of 3 selects carousel index 2.
		selectedLevel = GameManager.GetInstance().GetLevel() - 1;
		
		// The coroutine is started on the carousel, so it runs under the carousel's own
		// MonoBehaviour, not this one.
		carousel.StartCoroutine ( carousel.ResetLevels(selectedLevel) );
		carousel.SetLevel(selectedLevel);
		
		
		levelEffects.guiAlpha = 1f;
		aboutEffects.guiAlpha = 1f;
		
		loadingEffects.guiAlpha = 1f;
		
		// Changes the shared skin, so every GUI.Box drawn with guiSkin uses boxTexture.
		guiSkin.box.normal.background = boxTexture;
		
		SetLevel10 ();
	}
	
	/// <summary>
	/// Sets the level-10 thumbnail texture and the level10 flag from GameManager. It runs at start
	/// and again after a reset, so both reflect the current unlock state.
	/// </summary>
	public void SetLevel10 (){
		if (GameManager.GetInstance().IsLevel10Unlocked())
		{
			level10Thumb.renderer.material.mainTexture = level10Unlocked;
			level10 = true;
		}
		else
		{
			level10Thumb.renderer.material.mainTexture = level10Locked;
			level10 = false;
		}
	}
	
	/// <summary>
	/// OnGUI can run several times per frame, once per GUI event, so the skin is assigned on every
	/// call.
	/// </summary>
	void OnGUI () {
		
		GUI.skin = guiSkin;
		
		if (!isPirated)
		switch (currentMenu)
		{
		case (int)eMenu.MENU_MAIN:
			MainWindow ();
			break;
		case (int)eMenu.MENU_LEVEL_VIEW: LevelSelectedMenu ();
			break;
		case (int)eMenu.MENU_ABOUT_WINDOW: AboutWindow ();
			break;
		case (int)eMenu.MENU_HELP_WINDOW: HelpWindow ();
			break;
		case (int)eMenu.MENU_OPTIONS_WINDOW: OptionsWindow ();
			break;
		}
		
	}
	
	/// <summary>
	/// Writes the scene name and mode to the GameManager singleton before loading, so the next
	/// scene can read them.
	/// </summary>
	public void LoadScene(string scene, int gameMode) {
		GameManager.GetInstance().levelSceneName = scene;
		GameManager.GetInstance().gameMode = gameMode;
		
		Application.LoadLevel (scene);
	}
	
	/// <summary>
	/// Lays out a 375x400 area centred on screen and shifted 20 px down. On a 1024x768 screen its
	/// origin is x = 512 - 187 = 325 and y = 20 + 384 - 200 = 204.
	/// </summary>
	public void MainWindow() {
		
		int width = 375;
		int height = 400;
		
		mainEffects.BeginEffects ();
		
		GUILayout.BeginArea(new Rect((Screen.width/2) - width/2, 20 + (Screen.height/2) - height/2, width, height));
		
		GUILayout.BeginVertical();
		{
			
			GUILayout.Space (171);
			
			GUILayout.Label(MenuStrings.STR_SELECT_LEVEL, whiteTextStyle);
			
			GUILayout.Space (6);
			
			GUILayout.BeginHorizontal();
			{
				GUILayout.Space (5);
				
				// The Button result is passed as GUIEvent's execute flag, so the action runs only
				// on the pass where the button is clicked. Each button is sized to its background
				// texture.
				GUIEvent(GUILayout.Button("", mainLeftButtonStyle, GUILayout.Width(mainLeftButtonStyle.normal.background.width), GUILayout.Height(mainLeftButtonStyle.normal.background.height)),
						(int)eActions.ACTION_DECREMENT_LEVEL, 0);
				
				GUILayout.Space (10);
				
				GUILayout.BeginVertical();
				
				GUILayout.Space (12);
				
				GUILayout.BeginHorizontal();
				
				int dotWidth = mainDotButtonStyle.normal.background.width;
				int dotHeight = mainDotButtonStyle.normal.background.height;
				// An empty label per level gives one dot button per level in the toolbar.
				string[] thumbButtons = new string[GameManager.FINISHED_LEVELS];
				
				for(int i=0; i<GameManager.FINISHED_LEVELS; i++)
					thumbButtons[i] = "";
				
				// Toolbar returns selectedLevel unchanged unless a different dot is clicked.
				int newLevel = GUILayout.Toolbar(selectedLevel, thumbButtons, mainDotButtonStyle, GUILayout.Width (dotWidth*GameManager.FINISHED_LEVELS), GUILayout.Height (dotHeight));
				
				// A dot click is ignored while the carousel is dropping. The new level is kept
				// only when RotateToLevel accepts it; otherwise the dots stay on the old level.
				if (carousel.dropFinished)
				{
					if (selectedLevel != newLevel)
					{
						if(carousel.RotateToLevel (newLevel))
						{
							ButtonPressSound.Play();
							selectedLevel = newLevel;
						}
					}
				}
				
				GUILayout.EndHorizontal();
				
				GUILayout.EndVertical();
				
				GUILayout.Space (10);
				
				GUIEvent(GUILayout.Button("", mainRightButtonStyle, GUILayout.Width(mainRightButtonStyle.normal.background.width), GUILayout.Height(mainRightButtonStyle.normal.background.height)),
						(int)eActions.ACTION_INCREMENT_LEVEL, 0);
				
			}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			{
				int buttonWidth = mainStartButtonStyle.normal.background.width;
				
				// Centres the button: with a 200 px wide button the space is 187 - 100 = 87 px.
				GUILayout.Space (width/2 - buttonWidth/2);
				
				GUIEvent(GUILayout.Button("", mainStartButtonStyle, GUILayout.Width(buttonWidth), GUILayout.Height(mainStartButtonStyle.normal.background.height)),
						(int)eActions.ACTION_VIEW_LEVEL, selectedLevel);
			}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			{
				int buttonWidth = mainOptionsButtonStyle.normal.background.width;
				
				GUILayout.Space (width/2 - buttonWidth/2);
				
				GUIEvent(GUILayout.Button("", mainOptionsButtonStyle, GUILayout.Width(buttonWidth), GUILayout.Height(mainOptionsButtonStyle.normal.background.height)),
						(int)eActions.ACTION_VIEW_OPTIONS,0);
			}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			{
				int buttonWidth = mainHelpButtonStyle.normal.background.width;
				
				GUILayout.Space (width/2 - buttonWidth/2);
				
				GUIEvent(GUILayout.Button("", mainHelpButtonStyle, GUILayout.Width(buttonWidth), GUILayout.Height(mainHelpButtonStyle.normal.background.height)),
						(int)eActions.ACTION_VIEW_HELP,0);
			}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			{
				
				int buttonWidth = mainAboutButtonStyle.normal.background.width;
				
				GUILayout.Space (width/2 - buttonWidth/2);
				
				GUIEvent(GUILayout.Button("", mainAboutButtonStyle, GUILayout.Width(buttonWidth), GUILayout.Height(mainAboutButtonStyle.normal.background.height)),
						(int)eActions.ACTION_VIEW_ABOUT,0);
			}
			GUILayout.EndHorizontal();
			
		}
		GUILayout.EndVertical();
		
		GUILayout.EndArea();
		
		mainEffects.EndEffects ();
	}
	
	/// <summary>
	/// Draws the level view inside a group at levelEffects' position. Two 200 px boxes hold the
	/// regular and timed modes, and the achievements panel sits on the left at x = 40. With the 680
	/// px width, regularBoxX = 340 - 100 = 240 and timedBoxX = 200 + 240 + 30 = 470; each box is
	/// 350 px high.
	/// </summary>
	public void LevelSelectedMenu()
	{
		int regularWidth = playRegButtonStyle.normal.background.width;
		int regularHeight = playRegButtonStyle.normal.background.height;
		
		int timedWidth = playTimedButtonStyle.normal.background.width;
		int timedHeight = playTimedButtonStyle.normal.background.height;
		
		int mainWidth = mainButtonSytle.normal.background.width;
		int mainHeight = mainButtonSytle.normal.background.height;
		
		int posX = levelEffects.GetX ();
		int posY = levelEffects.GetY ();
		
		levelEffects.BeginEffects ();
		
		GUI.BeginGroup(new Rect(posX, posY, levelViewBoxWidth, levelViewBoxHeight));
		
		GUI.Box (new Rect (0,0, levelViewBoxWidth, levelViewBoxHeight), "");
		
		int boxWidth = 200;
		int boxHeight = levelViewBoxHeight - 30;
		
		int regularBoxX = levelViewBoxWidth/2 - boxWidth/2;
		int regularBoxY = 15;
		
		int timedBoxX = boxWidth + regularBoxX + 30;
		int timedBoxY = 15;
		
		int titlePaddingY = 15;
		
		// The loading frame is drawn before loadingEffects' effect block, with its alpha set to
		// one minus loadingEffects.guiAlpha, so it grows opaque as the content below fades out.
		if (showLoadingBar != (int)eLoadingModes.LOADING_OFF) {
		
			// Saved so the alpha can be restored after the frame, leaving later drawing
			// unaffected.
			float originalAlpha = GUI.color.a;
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1-loadingEffects.guiAlpha);
		
			// Stream progress runs from 0 to 1 and scales the bar width: at 0.5, a 150 px bar
			// image is drawn 75 px wide.
			float progress = Application.GetStreamProgressForLevel (levels[selectedLevel]);
			
			int frameX = regularBoxX;
			int frameY = regularBoxY;
			Texture2D gameTitle = regularGameTitle;
			
			// The frame covers the timed box for timed mode, and the regular box otherwise.
			if (showLoadingBar == (int)eLoadingModes.LOADING_TIMED)
			{
				frameX = timedBoxX;
				gameTitle = timedGameTitle;
			}
			
			GUI.Box(new Rect(frameX, frameY, boxWidth, boxHeight), "");
			
			GUI.Label(new Rect(frameX + boxWidth/2 - gameTitle.width/2, frameY + titlePaddingY, gameTitle.width, gameTitle.height), gameTitle);
			
			GUI.Label(new Rect(frameX, frameY + boxHeight/2 - loadingBgImage.height/2 - 20, boxWidth, boxHeight), MenuStrings.STR_LOADING, loadingTextStyle);
			
			GUI.DrawTexture( new Rect(frameX + boxWidth/2 - loadingBgImage.width/2, frameY + boxHeight/2 - loadingBgImage.height/2, loadingBgImage.width, loadingBgImage.height), loadingBgImage );
			
			GUI.DrawTexture( new Rect(frameX + boxWidth/2 - loadingBarImage.width/2, frameY + boxHeight/2 - loadingBarImage.height/2, loadingBarImage.width*progress, loadingBarImage.height), loadingBarImage );
			
			// Starts the level only when the fade has reached exactly 0 and the scene is fully
			// streamed. Until the scene loads, this fires on every OnGUI pass.
			if (loadingEffects.guiAlpha == 0 && progress == 1)
			{
				int startAction = (int)eActions.ACTION_START_LEVEL;
				
				if (showLoadingBar == (int)eLoadingModes.LOADING_TIMED)
					startAction = (int)eActions.ACTION_START_TIMED_LEVEL;
				
				GUIEvent(true, startAction, selectedLevel);
			}
			
			GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b, originalAlpha);
		}
		
		// Everything from here to EndEffects is the normal level content, which ACTION_LOAD_LEVEL
		// and ACTION_LOAD_TIMED_LEVEL fade out.
		loadingEffects.BeginEffects ();
		
		//regularBox
		GUI.Box (new Rect (regularBoxX, regularBoxY, boxWidth, boxHeight), "");
		
		//Regular Game Title
		GUI.Label(new Rect( regularBoxX + boxWidth/2 - regularGameTitle.width/2, regularBoxY + titlePaddingY, regularGameTitle.width, regularGameTitle.height), regularGameTitle);
		
		// Insets the layout area by titlePaddingY on each side. The FlexibleSpace above and below
		// centres the high-score table vertically.
		GUILayout.BeginArea(new Rect (regularBoxX + titlePaddingY, regularBoxY + titlePaddingY, boxWidth - 2*titlePaddingY, boxHeight - 2*titlePaddingY));
		
		GUILayout.FlexibleSpace();
		
		//High scores
		regHighScoreTable.Draw ();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndArea();
		
		// Places the play button at the bottom centre of the box: y = 15 + 350 - buttonHeight -
		// 15.
		GUIEvent(GUI.Button(new Rect(regularBoxX + boxWidth/2 - regularWidth/2, regularBoxY + boxHeight - regularHeight - titlePaddingY, regularWidth, regularHeight), "", playRegButtonStyle), (int)eActions.ACTION_LOAD_LEVEL, selectedLevel);
		
		//TimedBox
		GUI.Box (new Rect (timedBoxX, timedBoxY, boxWidth, boxHeight), "");
		
		//Timed GameTitle
		GUI.Label(new Rect( timedBoxX + boxWidth/2 - timedGameTitle.width/2, timedBoxY + titlePaddingY, timedGameTitle.width, timedGameTitle.height), timedGameTitle);
		
		GUILayout.BeginArea(new Rect (timedBoxX + titlePaddingY, timedBoxY + titlePaddingY, boxWidth - 2*titlePaddingY, boxHeight - 2*titlePaddingY));
		
		GUILayout.FlexibleSpace();
		
		//High scores
		timedHighScoreTable.Draw ();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndArea();
		
		GUIEvent(GUI.Button(new Rect(timedBoxX + boxWidth/2 - timedWidth/2, timedBoxY + boxHeight - timedHeight - titlePaddingY, timedWidth, timedHeight), "", playTimedButtonStyle), (int)eActions.ACTION_LOAD_TIMED_LEVEL, selectedLevel);
		
		//Achievements
		int achievementX = 40;
		
		GUI.Label(new Rect( achievementX + boxWidth/2 - achievementTitle.width/2, regularBoxY + titlePaddingY, achievementTitle.width, achievementTitle.height), achievementTitle);
		
		GUILayout.BeginArea(new Rect (achievementX, regularBoxY, boxWidth, boxHeight));
		GUILayout.FlexibleSpace();
		
		achievementTable.Draw ();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndArea();
		
		loadingEffects.EndEffects ();
		
		// The group and effects end before the Main Menu button, so that button is drawn in screen
		// coordinates 10 px below the box, at posY + 380 + 10.
		GUI.EndGroup();
		
		levelEffects.EndEffects ();
		
		//Main Menu Button
		GUIEvent(GUI.Button(new Rect(posX, posY + levelViewBoxHeight + 10, mainWidth, mainHeight), "", mainButtonSytle), (int)eActions.ACTION_MAIN_MENU_FROM_LEVEL_VIEW,0);
	}
	
	/// <summary>
	/// Draws the options box at aboutEffects' position. Its toggles and slider feed their return
	/// values straight into GameManager setters.
	/// </summary>
	public void OptionsWindow()
	{
		int width = aboutBoxWidth;
		int height = aboutBoxWidth;
		
		GameManager manager = GameManager.GetInstance();
		
		Rect rect = new Rect (aboutEffects.GetX (), aboutEffects.GetY(), width, height);
		
		GUI.Box (rect, "");
		
		GUILayout.BeginArea(rect);
		
		GUILayout.BeginVertical();
		
		//Seperation for options title
		GUILayout.Space (10);
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUILayout.Label (optionsTitle);
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		//Seperation between Options Title and toggles
		GUILayout.Space (30);
		
		// Each setter receives the widget's return value on every pass, so GameManager is written
		// even when nothing changed.
		GUILayout.BeginHorizontal ();
		
		GUILayout.Space(60);
		
		//Sound toggle
		manager.SetSoundEffects( GUILayout.Toggle(manager.GetSoundEffects(), MenuStrings.STR_SOUND_EFFECTS) );
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal ();
		GUILayout.Space(60);
		
		//Music toggle
		manager.SetMusic ( GUILayout.Toggle(manager.GetMusic(), MenuStrings.STR_MUSIC) );
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		// Called right after the music toggle, so the track pauses or resumes on the same pass the
		// toggle changes.
		SetMusic();
		
		GUILayout.BeginHorizontal ();
		
		GUILayout.Space(60);
		GUILayout.Label(MenuStrings.STR_VOLUME, whiteTextStyle);
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal ();
		
		GUILayout.BeginHorizontal();
		GUILayout.Space (60);
		
		// The slider's range is 0 to 1, and its value goes straight to SetVolume.
		manager.SetVolume( GUILayout.HorizontalSlider(manager.GetVolume (), 0f, 1f));
		
		GUILayout.Space (60);
		GUILayout.EndHorizontal();
		
		GUILayout.Space (10);
		
		GUILayout.FlexibleSpace();
		
		if (resetWindow)
		{
			// A 270x150 window, id 0, centred horizontally at y = 200: its x is Screen.width/2 -
			// 135.
			Rect windowRect = new Rect(Screen.width/2-135, 200, 270, 150);
			GUILayout.Window(0, windowRect, ResetWindow, "");
		} else
		{
			GUILayout.BeginHorizontal ();
			
			GUILayout.Space (60);
			
			//Reset button
			if (GUILayout.Button(MenuStrings.STR_RESET))
				resetWindow = true;
			
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		// Reuses the About-to-Menu action, which also clears resetWindow.
		GUIEvent(GUILayout.Button("", aboutToMenuButtonStyle, GUILayout.Width (aboutToMenuButtonStyle.normal.background.width), GUILayout.Height (aboutToMenuButtonStyle.normal.background.height)),
		(int)eActions.ACTION_MAIN_MENU_FROM_ABOUT, 0);
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.Space (10);
		
		GUILayout.EndVertical();
		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// On Yes, deletes every PlayerPrefs key, sets the volume back to 1 and re-runs SetLevel10 so
	/// the thumbnail and flag follow the new unlock state. Yes and No both close the window.
	/// </summary>
	public void ResetWindow(int windowID)
	{
		GUILayout.Label(MenuStrings.STR_RESET_CONFIRM, whiteTextStyle);

		if (GUILayout.Button(MenuStrings.STR_YES))
		{
			PlayerPrefs.DeleteAll();
			GameManager.GetInstance().SetVolume(1);
			
			SetLevel10 ();
			
			resetWindow = false;
		}
		
		if (GUILayout.Button(MenuStrings.STR_NO))
			resetWindow = false;
	}
	
	/// <summary>
	/// Pauses instead of stopping, so the next Play resumes the track from where it paused.
	/// </summary>
	public void SetMusic()
	{
		if (GameManager.GetInstance().GetMusic())
		{
			if (!menuMusic.audio.isPlaying)
				menuMusic.audio.Play();
		} else
		{
			if (menuMusic.audio.isPlaying)
				menuMusic.audio.Pause();
		}
	}
	
	/// <summary>
	/// Uses the same box, position and back button as the options screen, with the about text
	/// inside a scroll view 15 px narrower than the box.
	/// </summary>
	public void AboutWindow()
	{
		int width = aboutBoxWidth;
		int height = aboutBoxWidth;
		
		Rect rect = new Rect (aboutEffects.GetX (), aboutEffects.GetY(), width, height);
		
		GUI.Box (rect, "");
		
		GUILayout.BeginArea(rect);
		
		GUILayout.BeginVertical();
		
		//Seperation for about title
		GUILayout.Space (10);
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		GUILayout.Label(aboutTitle);
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		aboutScrollPosition = GUILayout.BeginScrollView(aboutScrollPosition, GUILayout.Width (width - 15));
		GUILayout.BeginHorizontal();
		
		GUILayout.Space (10);
		GUILayout.FlexibleSpace();
		
		GUILayout.Label (MenuStrings.STR_ABOUT_TEXT, whiteTextStyle);
		
		GUILayout.Space (10);
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		GUILayout.EndScrollView();
		
		GUILayout.Space (5);
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		GUIEvent(GUILayout.Button("", aboutToMenuButtonStyle, GUILayout.Width (aboutToMenuButtonStyle.normal.background.width), GUILayout.Height (aboutToMenuButtonStyle.normal.background.height)),
		(int)eActions.ACTION_MAIN_MENU_FROM_ABOUT, 0);
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.Space (10);
		
		GUILayout.EndVertical();
		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// Matches AboutWindow but shows the help text in the left-justified style and keeps its own
	/// scroll position.
	/// </summary>
	public void HelpWindow()
	{
		int width = aboutBoxWidth;
		int height = aboutBoxWidth;
		
		Rect rect = new Rect (aboutEffects.GetX (), aboutEffects.GetY(), width, height);
		
		GUI.Box (rect, "");
		
		GUILayout.BeginArea(rect);
		
		GUILayout.BeginVertical();
		
		//Seperation for help title
		GUILayout.Space (10);
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		GUILayout.Label(helpTitle);
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		helpScrollPosition = GUILayout.BeginScrollView(helpScrollPosition, GUILayout.Width (width - 15));
		GUILayout.BeginHorizontal();
		
		GUILayout.Space (10);
		GUILayout.FlexibleSpace();
		GUILayout.Label (MenuStrings.STR_HELP_TEXT, whiteTextLeftJustStyle);
		
		GUILayout.Space (10);
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		GUILayout.EndScrollView();
		
		GUILayout.Space (5);
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		GUIEvent(GUILayout.Button("", aboutToMenuButtonStyle, GUILayout.Width (aboutToMenuButtonStyle.normal.background.width), GUILayout.Height (aboutToMenuButtonStyle.normal.background.height)),
		(int)eActions.ACTION_MAIN_MENU_FROM_ABOUT, 0);
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.Space (10);
		
		GUILayout.EndVertical();
		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// The arrow keys act only on the main screen after the carousel drop has finished. They go
	/// through GUIEvent, so they share the buttons' wrap-around and rollback.
	/// </summary>
	public void Update()
	{
		if (currentMenu == (int)eMenu.MENU_MAIN) {
			
			if (!carousel.dropFinished)
				return;
			
			if (Input.GetKeyDown ("right")) {
				GUIEvent(true, (int)eActions.ACTION_INCREMENT_LEVEL, 0);
			} else if (Input.GetKeyDown ("left")) {
				GUIEvent(true, (int)eActions.ACTION_DECREMENT_LEVEL, 0);
			}
		}

	}
	
	/// <summary>
	/// Does nothing when execute is false. info carries a level index for the view and start
	/// actions. A button sound plays at the end unless a branch clears soundPlay.
	/// </summary>
	public void GUIEvent(bool execute, int action, int info)
	{
		if (execute)
		{
			// Every action, including the back buttons, is dropped while the carousel is mid-drop.
			if (!carousel.dropFinished)
				return;
				
			bool soundPlay = true;
			// Snapshot of the current selection, used to roll back when the carousel refuses a
			// rotation.
			int newLevel = selectedLevel;
			
			switch (action) {
			case (int)eActions.ACTION_VIEW_LEVEL: //Play
				if (selectedLevel < GameManager.FINISHED_LEVELS)
				{
					// Index 9 is the tenth level; viewing it is refused while level10 is false.
					if (info == (10 - 1) && !level10)
						break;
					
					// Resets the content alpha to fully visible, since an earlier loading fade may
					// have left it at 0.
					loadingEffects.guiAlpha = 1.0f;
					loadingEffects.FadeIn (2);
					mainEffects.FadeOut (0.5f);
					
					StartCoroutine ( GoToViewLevel(info) );
				}
				break;
				
			case (int)eActions.ACTION_MAIN_MENU_FROM_ABOUT: //About->Menu
				resetWindow = false;
				StartCoroutine ( GoToMainFromAboutOrHelp () );
				break;
				
			case (int)eActions.ACTION_MAIN_MENU_FROM_LEVEL_VIEW: //View Level -> Menu
				StartCoroutine ( GoToMainFromView () );
				break;
				
			case (int)eActions.ACTION_MAIN_MENU: //Main -> Select Level
				GoToMainMenu ();
				break;
				
			case (int)eActions.ACTION_LOAD_LEVEL: //Regular pressed from thumbnail
				// Only chooses the loading mode and starts the fade; LevelSelectedMenu issues
				// ACTION_START_LEVEL once the fade and streaming are complete.
				showLoadingBar = (int)eLoadingModes.LOADING_REG;
				loadingEffects.FadeOut (2);
				break;
				
			case (int)eActions.ACTION_START_LEVEL: // Regular Load Level
				soundPlay = false;
				
				// If the scene cannot be loaded yet, nothing happens; the next OnGUI pass issues
				// the action again.
				if (Application.CanStreamedLevelBeLoaded(levels[info]))
					LoadScene(levels[info], (int)eGameModes.GAME_MODE_REGULAR);
				break;
				
			case (int)eActions.ACTION_LOAD_TIMED_LEVEL: //Timed pressed from thumbnail
				showLoadingBar = (int)eLoadingModes.LOADING_TIMED;
				loadingEffects.FadeOut (2);
				break;
				
			case (int)eActions.ACTION_START_TIMED_LEVEL: // Timed Load Level
				soundPlay = false;
				
				if (Application.CanStreamedLevelBeLoaded(levels[info]))
					LoadScene(levels[info], (int)eGameModes.GAME_MODE_TIMED);
				break;
				
			case (int)eActions.ACTION_CANCEL_LOADING:
				showLoadingBar = (int)eLoadingModes.LOADING_OFF;
				break;
			case (int)eActions.ACTION_DECREMENT_LEVEL: //Left
				// Wraps below zero: with 10 levels, index 0 becomes -1 and then 9.
				selectedLevel = selectedLevel-1;
				if (selectedLevel < 0)
					selectedLevel = GameManager.FINISHED_LEVELS - 1;
			
				// With a single level, the wrap lands on the same index, so no rotation is
				// requested.
				if (selectedLevel != newLevel)
				{
					if( !carousel.RotateToLevel ( selectedLevel ) )
					{
						selectedLevel = newLevel;
						soundPlay = false;
					}
					
				}
				
				break;
				
			case (int)eActions.ACTION_INCREMENT_LEVEL: //Right
				// Wraps past the end: with 10 levels, index 9 becomes 10 and then 0.
				selectedLevel = selectedLevel+1;
				if (selectedLevel > GameManager.FINISHED_LEVELS-1)
					selectedLevel = 0;
				
				if (selectedLevel != newLevel)
				{
					if ( !carousel.RotateToLevel ( selectedLevel ) )
					{
						selectedLevel = newLevel;
						soundPlay = false;
					}
						
				}
				
				break;
				
			case (int)eActions.ACTION_VIEW_ABOUT: // Go to About
				StartCoroutine ( GoToAboutOrHelp ((int)eMenu.MENU_ABOUT_WINDOW) );
				break;
			case (int)eActions.ACTION_VIEW_HELP: //Go to Help
				StartCoroutine ( GoToAboutOrHelp ((int)eMenu.MENU_HELP_WINDOW) );
				break;
			case (int)eActions.ACTION_VIEW_OPTIONS: //Go to Options
				StartCoroutine ( GoToAboutOrHelp ((int)eMenu.MENU_OPTIONS_WINDOW) );
				break;
			}
			
			if (soundPlay)
				ButtonPressSound.Play ();
			
		}

		
	}
	
	/// <summary>
	/// Switches currentMenu at once, then slides the window from the bottom edge (y =
	/// Screen.height) to the centre while the carousel rises at the same time.
	/// </summary>
	IEnumerator GoToAboutOrHelp(int nextMenu)
	{
		mainEffects.FadeOut(1);
		
		StartCoroutine( carousel.RaiseAll() );
		
		currentMenu = nextMenu;
		
		int aboutX = Screen.width/2 - aboutBoxWidth/2;
		int aboutY = Screen.height/2  - aboutBoxHeight/2;
		
		aboutEffects.SetPos (aboutX, Screen.height );
		
		yield return StartCoroutine( aboutEffects.MovePosTo(aboutX, aboutY, 2) );
	}
	
	/// <summary>
	/// Slides the window back down to the bottom edge while the carousel lowers. currentMenu
	/// changes only after the slide ends, so the window stays drawn while it moves.
	/// </summary>
	IEnumerator GoToMainFromAboutOrHelp()
	{
		int aboutX = Screen.width/2 - aboutBoxWidth/2;
		int aboutY = Screen.height/2  - aboutBoxHeight/2;
		
		aboutEffects.SetPos (aboutX, aboutY);
		
		StartCoroutine ( carousel.LowerAll() );
		
		yield return StartCoroutine( aboutEffects.MovePosTo(aboutX, Screen.height, 2) );
		
		mainEffects.FadeIn (1);
		currentMenu = (int)eMenu.MENU_MAIN;
	}
	
	IEnumerator GoToMainFromView ()
	{
		int viewX = Screen.width/2 - levelViewBoxWidth/2;
		// Raises the centred box by half the Main Menu button's height, so the box and the button
		// below it sit centred together. This must match the position used in GoToViewLevel.
		int viewY = Screen.height/2 - levelViewBoxHeight/2 - mainButtonSytle.normal.background.height/2;
	
		levelEffects.SetPos (viewX, viewY);
		
		yield return StartCoroutine( levelEffects.MovePosTo(viewX, Screen.height, 2) );
		
		GoToMainMenu ();
	}
	
	/// <summary>
	/// Fades the main screen back in, resets the carousel to selectedLevel and clears the loading
	/// mode, so an abandoned load does not reappear on the next visit.
	/// </summary>
	void GoToMainMenu ()
	{
		mainEffects.FadeIn (0.5f);
		
		backGroundCam.FadeToMain();
		carousel.StartCoroutine ( carousel.ResetLevels(selectedLevel) );
		
		carousel.SetLevel(selectedLevel);
		
		showLoadingBar = (int)eLoadingModes.LOADING_OFF;
		
		currentMenu = (int)eMenu.MENU_MAIN;
	}
	
	/// <summary>
	/// Waits for the carousel drop, then switches to the level view for newLevel and stores it in
	/// GameManager one-based. The timed table id is the level plus 100: level 3 uses tables 3 and
	/// 103.
	/// </summary>
	IEnumerator GoToViewLevel(int newLevel)
	{
		float waitTime = 2f;
		
		carousel.StartCoroutine ( carousel.DropSequence(selectedLevel));
		
		while (!carousel.dropFinished)
			yield return null;
		
		currentMenu = (int)eMenu.MENU_LEVEL_VIEW;
		selectedLevel = newLevel;
		
		backGroundCam.FadeToLevel(selectedLevel);
		
		GameManager.GetInstance().SetLevel( selectedLevel + 1 );
		
		regHighScoreTable.SetTable (GameManager.GetInstance().GetLevel());
		timedHighScoreTable.SetTable (GameManager.GetInstance().GetLevel() + 100);
		
		achievementTable.SetLevel(GameManager.GetInstance().GetLevel());
		
		int viewX = Screen.width/2 - levelViewBoxWidth/2;
		int viewY = Screen.height/2 - levelViewBoxHeight/2 - mainButtonSytle.normal.background.height/2;
		
		levelEffects.SetPos (viewX, Screen.height);
		
		// The slide-in is started but not awaited. After 0.2 s the selected carousel level begins
		// to rise while the box is still moving.
		StartCoroutine ( levelEffects.MovePosTo(viewX, viewY, waitTime) );
		
		yield return new WaitForSeconds (0.2f);
		
		carousel.StartCoroutine ( carousel.RaiseLevel(selectedLevel));
		
		yield return null;
	}
}
