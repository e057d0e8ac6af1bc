/*
 * Runs the in-level menu for the bowling game as a state machine kept in the integer field state.
 * Update reads keys and OnGUI draws whichever window matches state. Start, PauseGame, ReSpawn,
 * OutOfBounds and GameOver each freeze Time.timeScale at zero and move to a waiting state.
 * StartTimeScale and the Resume button restore gameTimeScale and return to play. GameOver runs as
 * a coroutine after a delay: it snapshots the score, grants per-level achievements, records high
 * scores and marks the level complete, and the game-over window then saves a named local score
 * before loading another scene.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GameMenu : MonoBehaviour
{
	/// <summary>
	/// Static handle to the first GameMenu that wakes, so other scripts can reach the menu without
	/// a scene lookup.
	/// </summary>
	public static GameMenu gameMenu;
	/// <summary>
	/// Shared across instances. It is the scale written back to Time.timeScale whenever play
	/// resumes, both after the intro or respawn prompt and after the pause menu.
	/// </summary>
	public static float gameTimeScale = 1.0f;

	public GUISkin guiSkin;
	public GameObject gameMusicPrefab;
	/// <summary>
	/// Instance created from gameMusicPrefab in Start. Its AudioSource is paused with the game and
	/// played again only when music is enabled in GameManager.
	/// </summary>
	private GameObject gameMusic;

	/// <summary>
	/// Seconds GameOver waits before freezing time and showing results.
	/// </summary>
	private int gameOverYield = 4;
	
	public int state;
	//0 = new game
	//1 = in game
	//2 = in game pause menu
	//3 = game over
	//4 = space fry pin out of bounds
	//5 = time scale stoped after respawn
	//6 = timed mode did not qualify

	public string defaultName;
	
	/// <summary>
	/// Size of the centred menu box in pixels. It feeds windowRect, the intro box (half this
	/// height) and the achievements panel below it.
	/// </summary>
	private int boxW = 300;
	private int boxH = 250;
	
	private Rect windowRect;
	
	public GUIStyle guiWhiteTextStyle;

	public GUIStyle resumeButtonStyle;
	public GUIStyle restartButtonStyle;
	public GUIStyle quitButtonStyle;
	public GUIStyle menuButtonStyle;
	public GUIStyle submitButtonStyle;
	public GUIStyle inGameMenuButtonStyle;

	public Texture2D boxTexture;

	public Texture2D pauseTitle;
	public Texture2D playTitle;
	public Texture2D menuTitle;
	public Texture2D congratsTitle;
	public Texture2D sorryTitle;
	public Texture2D achieveTitle;

	public Texture2D trophy;

	/// <summary>
	/// Handed to GUI.depth each pass. Lower depths draw on top, so this negative value keeps the
	/// menu above other GUI scripts with higher depths.
	/// </summary>
	public int drawDepth = -900;

	public GameObject winAudio;
	public GameObject loseAudio;

	/// <summary>
	/// Local score table for the current level. Start keys it to the level, with 100 added in timed
	/// mode, and SubmitLocalScore writes to it.
	/// </summary>
	public LocalHighScore localHighScore = new LocalHighScore();

	public void Awake()
	{
		// Only the first instance claims the static slot; later instances leave it pointing at the
		// existing menu.
		if (!gameMenu)
			gameMenu = this;
	}
	
	void Start()
	{
		// Every level opens on the intro prompt with the clock stopped, so nothing moves until
		// space is pressed.
		state = (int)eGameMenuState.STATE_INTRO;
		Time.timeScale = 0.0f;
		
		if (GameManager.GetInstance().gameMode == (int)eGameModes.GAME_MODE_TIMED){
			// Timed runs use the level number plus 100 as their key, so below level 100 they never
			// share a table with normal runs. For example, level 3 timed uses 103.
			localHighScore.SetData(GameManager.GetInstance().GetLevel()+100);
			gameTimeScale = 1.0f;
		}else{
			localHighScore.SetData(GameManager.GetInstance().GetLevel());
			gameTimeScale = 1.0f;
		}

		gameMusic = (GameObject) Instantiate(gameMusicPrefab);
		
		
		// Swaps the box background into the shared skin, so every GUI.Box drawn with this skin
		// uses boxTexture.
		guiSkin.box.normal.background = boxTexture;
		
		defaultName = GameStrings.STR_DEFAULT_NAME;
	}
	void Update()
	{
		// Update still runs while Time.timeScale is zero, so these key checks work in the frozen
		// intro, respawn and play states.
		switch (state){
			case (int)eGameMenuState.STATE_INTRO:
				if (Input.GetKeyDown("space"))
					StartCoroutine(StartTimeScale());
				break;
			case (int)eGameMenuState.STATE_PLAYING:
				if (Input.GetKeyDown("escape"))
					PauseGame();
				break;
			case (int)eGameMenuState.STATE_RESPAWN:
				if (Input.GetKeyDown("space"))
					StartCoroutine(StartTimeScale());
				break;
		}
	}
	
	public void OutOfBounds(){
		// Freezes the score to show before stopping time, so the displayed number cannot change
		// afterwards.
		PlayerData.displayScore = PlayerData.GetScore();
		
		Time.timeScale = 0.0f;
		state = (int)eGameMenuState.STATE_OUT_OF_BOUNDS;
	}
	
	public IEnumerator GameOver(){
		// WaitForSeconds counts scaled time, so this delay only elapses while the game clock is
		// running.
		yield return new WaitForSeconds(gameOverYield);

		PlayerData.displayScore = PlayerData.GetScore();
		
		Time.timeScale = 0.0f;
		state = (int)eGameMenuState.STATE_GAME_OVER;
		
		int inLevel = GameManager.GetInstance().GetLevel();
		
		// On level 1 the achievement is granted if any pin set was both hit by an explosion and
		// counted as a strike.
		if (inLevel == 1){
			bool stoleStrikeWithBomb = false;
			for (int x = 0; x < PlayerData.PIN_SET_COUNT; x++){
				if (PlayerData.explosionUsedOnPins[x] && PlayerData.playerData.isStrike(x)) stoleStrikeWithBomb = true;
			}
			if (stoleStrikeWithBomb) GameManager.GetInstance().AddAchievement(GameManager.GetInstance().GetLevel(),(int)eAchievements.ACHIEVEMENT_OTHER_2);
		}
		
		// On level 7 this needs a strike on pin set index 4 with no explosion used on that set.
		if (inLevel == 7 && !PlayerData.explosionUsedOnPins[4] && PlayerData.playerData.isStrike(4)){
			GameManager.GetInstance().AddAchievement(GameManager.GetInstance().GetLevel(),(int)eAchievements.ACHIEVEMENT_OTHER_1);
		}
		
		if(inLevel == 10){ 
			// On level 10 this needs exactly five pickups used; four or six do not qualify.
			if(PlayerData.usePickupCount==5){GameManager.GetInstance().AddAchievement(GameManager.GetInstance().GetLevel(),(int)eAchievements.ACHIEVEMENT_OTHER_2);}
		}
		
		if (GameManager.GetInstance().gameMode == (int)eGameModes.GAME_MODE_TIMED){
			if (!PlayerData.TimeModeQualify()){
				StartCoroutine(PlayPrefabSound(loseAudio));
				// Overrides the game-over state set above, so OnGUI shows the no-qualify window
				// instead of the results window.
				state = (int)eGameMenuState.STATE_TIMED_NO_QUALIFY;
			}else{
				StartCoroutine(PlayPrefabSound(winAudio));
				
				// Lower is better here: a final time equal to timeToBeat still earns the
				// achievement.
				if( GetFinalTime() <= PlayerData.timeToBeat){GameManager.GetInstance().AddAchievement(GameManager.GetInstance().GetLevel(),(int)eAchievements.ACHIEVEMENT_TIME_MODE);}
		
				// The timed entry passes the final time and true, while the normal branch passes
				// the integer score and false.
				GameManager.GetInstance().EnterHighScore(GameManager.GetInstance().GetLevel(),GetFinalTime(),true);
			
				// Bonus-time achievements only apply to levels 3 and 7 and only when the run
				// qualified.
				if(inLevel == 3 && PlayerData.GetTimeBonus() >= GameManager.LEVEL_3_ACHIEVEMENT_BONUS_TIME){GameManager.GetInstance().AddAchievement(inLevel,(int)eAchievements.ACHIEVEMENT_OTHER_2);}
				else if(inLevel == 7 && PlayerData.GetTimeBonus() >= GameManager.LEVEL_7_ACHIEVEMENT_BONUS_TIME){GameManager.GetInstance().AddAchievement(inLevel,(int)eAchievements.ACHIEVEMENT_OTHER_2);}
			}
		}else{
			StartCoroutine(PlayPrefabSound(winAudio));
			
			GameManager.GetInstance().EnterHighScore(GameManager.GetInstance().GetLevel(),PlayerData.GetScore(),false);
		}
		
		// Runs after both branches, so a timed run that failed to qualify still reaches
		// LevelComplete here.
		GameManager.GetInstance().LevelComplete(inLevel);
		PlayerData.LevelComplete();
		
	}

	public IEnumerator PlayPrefabSound(GameObject soundPrefab){
		// Nothing is spawned when sound effects are off. Otherwise the sound object appears at the
		// ball and is destroyed after three scaled seconds.
		if (GameManager.GetInstance().GetSoundEffects()){
			GameObject gameObj =  (GameObject) Instantiate(soundPrefab,BowlingBall.instance.transform.position,Quaternion.identity);
			yield return new WaitForSeconds(3);
			Destroy(gameObj);
		}
	}
	
	public void PauseGame()
	{
		ButtonPressSound.Play();
		
		Time.timeScale = 0.0f;
		state = (int)eGameMenuState.STATE_PAUSED;
		// Stops the ball's sounds along with the clock and music, so the pause screen is silent.
		BowlingBall.instance.PauseAudio(true);
		gameMusic.audio.Pause();
		
	}

	public IEnumerator ReSpawn()
	{
		// Half a second of scaled time passes before the ball is frozen into the respawn prompt.
		yield return new WaitForSeconds(0.5f);
		
		BowlingBall.instance.StopAudio(false);
		Time.timeScale = 0.0f;
		// The respawn state reuses the intro window and the space-key handling in Update, which
		// runs StartTimeScale again.
		state = (int)eGameMenuState.STATE_RESPAWN;
		
	}

	public void OnGUI()
	{
		GUI.skin = guiSkin;
		GUI.depth = drawDepth;
		// Placed from the screen size on each GUI pass, so the windows follow a resize.
		windowRect = new Rect(Screen.width/2-boxW/2, Screen.height/3-boxH/2, boxW, boxH);
		
		switch (state){
			case (int)eGameMenuState.STATE_INTRO:
				IntroWindow();
				break;
			case (int)eGameMenuState.STATE_PLAYING:
				// The pause button is sized from its own background texture and pinned 40 pixels
				// above the bottom-left corner, with a text label drawn below it.
				if (GUI.Button(new Rect(10,Screen.height-40, inGameMenuButtonStyle.normal.background.width, inGameMenuButtonStyle.normal.background.height),string.Empty,inGameMenuButtonStyle))
					PauseGame();

				GUI.Label(new Rect(10,Screen.height-18,100,30),GameStrings.STR_INGAME_MENU_BUTTON,guiWhiteTextStyle);
				break;
			case (int)eGameMenuState.STATE_PAUSED:
				PauseWindow();	
				break;
			case (int)eGameMenuState.STATE_GAME_OVER:
				// Called on every GUI pass while results are showing, so the ball's audio stays
				// paused.
				BowlingBall.instance.PauseAudio(true);
				GameOverWindow();	
				// The achievements panel is stacked under the result window only when this run
				// earned new achievements.
				if (PlayerData.newAchievementCount > 0) AchievementsWindow();
				break;
			case (int)eGameMenuState.STATE_RESPAWN:
				IntroWindow();
				break;
			case (int)eGameMenuState.STATE_OUT_OF_BOUNDS:
				BowlingBall.instance.PauseAudio(true);
				OutOfBoundsWindow();	
				break;
			case (int)eGameMenuState.STATE_TIMED_NO_QUALIFY:
				BowlingBall.instance.PauseAudio(true);
				NoQualifyWindow();	
				if (PlayerData.newAchievementCount > 0) AchievementsWindow();
				break;
		}
	}
	
	public void PauseWindow()
	{
		GUI.Box(windowRect,string.Empty);
		GUILayout.BeginArea(windowRect);
		GUILayout.BeginVertical();
		
		GUILayout.Space(10);

		GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label(pauseTitle);
			GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GameManager gm = GameManager.GetInstance();

		GUILayout.BeginHorizontal();
		GUILayout.Space(30);
		// The toggle's return value is written back on every GUI pass, so GameManager always holds
		// what the checkbox shows.
		gm.SetSoundEffects(GUILayout.Toggle(gm.GetSoundEffects(),MenuStrings.STR_SOUND_EFFECTS));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		GUILayout.Space(30);
        gm.SetMusic (GUILayout.Toggle (gm.GetMusic(),MenuStrings.STR_MUSIC));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Space(30);
			GUILayout.Label(GameStrings.STR_VOLUME,guiWhiteTextStyle);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		GUILayout.Space(30);
			// The slider starts from the live AudioListener volume and covers 0 to 1. Each pass
			// hands the value to GameManager.
			gm.SetVolume(GUILayout.HorizontalSlider(AudioListener.volume,0,1));
		GUILayout.Space(30);
		GUILayout.EndHorizontal();

		GUILayout.Space(10);
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(string.Empty,resumeButtonStyle,GUILayout.Width(resumeButtonStyle.normal.background.width),GUILayout.Height(resumeButtonStyle.normal.background.height))){
			ButtonPressSound.Play();
			// Music resumes only if enabled; the clock goes back to gameTimeScale and the state to
			// play, which hides this window on the next pass.
			if (GameManager.GetInstance().GetMusic()) gameMusic.audio.Play();
			Time.timeScale = gameTimeScale;
			state = (int)eGameMenuState.STATE_PLAYING;
			
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(5);
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(string.Empty,restartButtonStyle,GUILayout.Width(restartButtonStyle.normal.background.width),GUILayout.Height(restartButtonStyle.normal.background.height))){
			ButtonPressSound.Play();
			// Restart reloads the current level scene by name without saving a score.
			Application.LoadLevel(GameManager.GetInstance().levelSceneName);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(5);
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(string.Empty,quitButtonStyle,GUILayout.Width(quitButtonStyle.normal.background.width),GUILayout.Height(quitButtonStyle.normal.background.height))){
			ButtonPressSound.Play();
			Application.LoadLevel("MainMenu");
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
	
	public void IntroWindow()
	{
		// The intro box is placed on its own rect at half screen height, and is half the height of
		// windowRect.
		Rect bigBoxRect = new Rect(Screen.width/2-boxW/2, Screen.height/2-boxH/2, boxW, boxH/2);
		GUI.Box(bigBoxRect,string.Empty);
		GUILayout.BeginArea(bigBoxRect);
		GUILayout.BeginVertical();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(playTitle);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	
		GUILayout.BeginHorizontal();
		GUILayout.Space(10);
		GUILayout.FlexibleSpace();
		// The timed-mode explanation appears only in timed mode; normal mode shows just the
		// space-to-start line.
		if (GameManager.GetInstance().gameMode == (int)eGameModes.GAME_MODE_TIMED) GUILayout.Label(GameStrings.STR_TIMED_INTRO,guiWhiteTextStyle);
		GUILayout.Space(10);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10);
		
		GUILayout.BeginHorizontal();
		GUILayout.Space(10);
		GUILayout.FlexibleSpace();
		GUILayout.Label(GameStrings.STR_SPACE_TO_START,guiWhiteTextStyle);
		GUILayout.Space(10);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}	
	
	public void GameOverWindow()
	{
		GUI.Box(windowRect,string.Empty);
		GUILayout.BeginArea(windowRect);
		GUILayout.BeginVertical();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(congratsTitle);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10);
		
		float finalTime = GetFinalTime();
		string scoreString = GameStrings.STR_YOUR_SCORE+PlayerData.GetScore();
		// In timed mode the line shows elapsed time minus bonus equals final time, e.g. 95 s minus
		// 10 s shows 85 s. Time is frozen in this state, so timeSinceLevelLoad and the text stay
		// fixed.
		if (GameManager.GetInstance().gameMode == (int)eGameModes.GAME_MODE_TIMED) scoreString = GameStrings.STR_YOUR_TIME+GameManager.GetTimeFormated(Time.timeSinceLevelLoad)+" - "+GameManager.GetTimeFormated(PlayerData.GetTimeBonus())+" = "+GameManager.GetTimeFormated(finalTime);
		


        
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(scoreString,guiWhiteTextStyle);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Space(50);
		// The name field is limited to 15 characters and edits defaultName in place, which
		// SubmitLocalScore reads.
		defaultName = GUILayout.TextField(defaultName,15); 
		GUILayout.Space(50);
		GUILayout.EndHorizontal();
		
		GUILayout.Space(15);
		
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(string.Empty,restartButtonStyle,GUILayout.Width(restartButtonStyle.normal.background.width),GUILayout.Height(restartButtonStyle.normal.background.height))){
			ButtonPressSound.Play();
			
			// The score is saved before the scene load, because the load tears down this object
			// and its state.
			SubmitLocalScore();
			
			Application.LoadLevel(GameManager.GetInstance().levelSceneName);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(5);
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(string.Empty,menuButtonStyle,GUILayout.Width(menuButtonStyle.normal.background.width),GUILayout.Height(menuButtonStyle.normal.background.height))){
			ButtonPressSound.Play();
		
			// The main-menu button saves the score too, so both ways out of the results screen
			// record it.
			SubmitLocalScore();
			Application.LoadLevel("MainMenu");

		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
	
	public void SubmitLocalScore(){
		
		int myScore = PlayerData.GetScore();
		if (GameManager.GetInstance().gameMode == (int)eGameModes.GAME_MODE_TIMED){
			float finalTime = GetFinalTime();
			// Timed scores are stored so that a shorter time gives a larger number: the time is
			// turned into hundredths and subtracted from a fixed constant. For example, 42.567 s
			// rounds to 4257.
			int timeToInt = (int) Mathf.Round(finalTime*100);
			
			myScore = GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - timeToInt;
		}
		
		// Every submission uses the current text of the name field, including the default name if
		// the player never edited it.
		localHighScore.SubmitScore(myScore,defaultName);
	}
	
	public void AchievementsWindow(){
		
		// Integer arithmetic: with boxH 250, 250/7 is 35 and times 4 gives 140 pixels.
		int achWinHeight = boxH/7*4;
		
		// Placed directly under the result window, overlapping it by 4 pixels, at the same x and
		// width.
		Rect achRect = new Rect(windowRect.x, windowRect.y+boxH-4,boxW,achWinHeight);
		GUI.Box(achRect,string.Empty);
		GUILayout.BeginArea(achRect);
		GUILayout.BeginVertical();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label(achieveTitle);
			GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		for(int i=0;i<GameManager.ACHIEVEMENTS_PER_LEVEL;i++){
			// Only indices flagged in newAchievements get a row, each titled for the current level
			// by getAchievementTitle.
			if(PlayerData.newAchievements[i]){
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				GUILayout.Label(getAchievementTitle(i),guiWhiteTextStyle);
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
		
		
		// TROPHY
		GUI.Label(new Rect(achRect.x-trophy.width/2,achRect.y +(achWinHeight/2) - trophy.height/2, trophy.width, trophy.height), trophy);
		
		
	}
	
	public void OutOfBoundsWindow()
	{
		GUI.Box(windowRect,string.Empty);
		GUILayout.BeginArea(windowRect);
		GUILayout.BeginVertical();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(sorryTitle);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10);
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(GameStrings.STR_OUT_OF_BOUNDS,guiWhiteTextStyle);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(15);
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Unlike the results window, neither button here submits a score before loading.
		if (GUILayout.Button(string.Empty,restartButtonStyle,GUILayout.Width(restartButtonStyle.normal.background.width),GUILayout.Height(restartButtonStyle.normal.background.height))){
			ButtonPressSound.Play();

			Application.LoadLevel(GameManager.GetInstance().levelSceneName);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(5);

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(string.Empty,menuButtonStyle,GUILayout.Width(menuButtonStyle.normal.background.width),GUILayout.Height(menuButtonStyle.normal.background.height))){
			ButtonPressSound.Play();

			Application.LoadLevel("MainMenu");
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
				
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

    public void NoQualifyWindow()
	{
		GUI.Box(windowRect,string.Empty);
		GUILayout.BeginArea(windowRect);
		GUILayout.BeginVertical();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(sorryTitle);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10);
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(GameStrings.STR_TIMED_NO_QUALIFY_EXPLAIN,guiWhiteTextStyle);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(15);
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// As in the out-of-bounds window, leaving from here records no local score.
		if (GUILayout.Button(string.Empty,restartButtonStyle,GUILayout.Width(restartButtonStyle.normal.background.width),GUILayout.Height(restartButtonStyle.normal.background.height))){
			ButtonPressSound.Play();
			
			Application.LoadLevel(GameManager.GetInstance().levelSceneName);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(5);

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(string.Empty,menuButtonStyle,GUILayout.Width(menuButtonStyle.normal.background.width),GUILayout.Height(menuButtonStyle.normal.background.height))){
			ButtonPressSound.Play();
			
			Application.LoadLevel("MainMenu");
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
				
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	
	private float GetFinalTime(){				
		// Timed result in seconds: scaled time since the level loaded minus the earned time bonus.
		// Time spent on frozen prompts adds nothing, since scaled time does not advance then.
		return Time.timeSinceLevelLoad - PlayerData.GetTimeBonus();
	}
	
	public IEnumerator StartTimeScale(){
		// Ball input and movement are released first, while the clock is still frozen.
		BowlingBall.instance.inputActive = true;
		
		PlayerData.lockOnSpawnPoint = false;
		BowlingBall.instance.FreezeBall (false,new Vector3(0,0,0));
		// Waits one frame, which passes even at time scale zero, before the clock restarts and the
		// state switches to play.
		yield return null;
		
		Time.timeScale = gameTimeScale;
        state = (int)eGameMenuState.STATE_PLAYING;
		yield return null;
		
		// The camera is released and music started one frame after the clock resumes.
		BallFollowCamera.instance.lockPosition = false;
		if (GameManager.GetInstance().GetMusic()) gameMusic.audio.Play();		
	}
	
	public String getAchievementTitle(int id){
		// Returns an empty string for any level outside 1 to 10 or any id outside 0 to 4. Index i
		// maps to the constant ending in i+1, e.g. level 3, id 0 gives TITLE_3_1.
		String title = "";
		int currentLevel = GameManager.GetInstance().GetLevel();
		switch(currentLevel){
			case 1:
				switch(id){
					case 0: title = MenuStrings.STR_ACHIVEMENT_TITLE_1_1; break;
					case 1: title = MenuStrings.STR_ACHIVEMENT_TITLE_1_2; break;
					case 2: title = MenuStrings.STR_ACHIVEMENT_TITLE_1_3; break;
					case 3: title = MenuStrings.STR_ACHIVEMENT_TITLE_1_4; break;
					case 4: title = MenuStrings.STR_ACHIVEMENT_TITLE_1_5; break;
				}
				break;
			case 2:
				switch(id){
					case 0: title = MenuStrings.STR_ACHIVEMENT_TITLE_2_1; break;
					case 1: title = MenuStrings.STR_ACHIVEMENT_TITLE_2_2; break;
					case 2: title = MenuStrings.STR_ACHIVEMENT_TITLE_2_3; break;
					case 3: title = MenuStrings.STR_ACHIVEMENT_TITLE_2_4; break;
					case 4: title = MenuStrings.STR_ACHIVEMENT_TITLE_2_5; break;
				}
				break;
			case 3:
				switch(id){
					case 0: title = MenuStrings.STR_ACHIVEMENT_TITLE_3_1; break;
					case 1: title = MenuStrings.STR_ACHIVEMENT_TITLE_3_2; break;
					case 2: title = MenuStrings.STR_ACHIVEMENT_TITLE_3_3; break;
					case 3: title = MenuStrings.STR_ACHIVEMENT_TITLE_3_4; break;
					case 4: title = MenuStrings.STR_ACHIVEMENT_TITLE_3_5; break;
				}
				break;
			case 4:
				switch(id){
					case 0: title = MenuStrings.STR_ACHIVEMENT_TITLE_4_1; break;
					case 1: title = MenuStrings.STR_ACHIVEMENT_TITLE_4_2; break;
					case 2: title = MenuStrings.STR_ACHIVEMENT_TITLE_4_3; break;
					case 3: title = MenuStrings.STR_ACHIVEMENT_TITLE_4_4; break;
					case 4: title = MenuStrings.STR_ACHIVEMENT_TITLE_4_5; break;
				}
				break;
			case 5:
				switch(id){
					case 0: title = MenuStrings.STR_ACHIVEMENT_TITLE_5_1; break;
					case 1: title = MenuStrings.STR_ACHIVEMENT_TITLE_5_2; break;
					case 2: title = MenuStrings.STR_ACHIVEMENT_TITLE_5_3; break;
					case 3: title = MenuStrings.STR_ACHIVEMENT_TITLE_5_4; break;
					case 4: title = MenuStrings.STR_ACHIVEMENT_TITLE_5_5; break;
				}
				break;
			case 6:
				switch(id){
					case 0: title = MenuStrings.STR_ACHIVEMENT_TITLE_6_1; break;
					case 1: title = MenuStrings.STR_ACHIVEMENT_TITLE_6_2; break;
					case 2: title = MenuStrings.STR_ACHIVEMENT_TITLE_6_3; break;
					case 3: title = MenuStrings.STR_ACHIVEMENT_TITLE_6_4; break;
					case 4: title = MenuStrings.STR_ACHIVEMENT_TITLE_6_5; break;
				}
				break;
			case 7:
				switch(id){
					case 0: title = MenuStrings.STR_ACHIVEMENT_TITLE_7_1; break;
					case 1: title = MenuStrings.STR_ACHIVEMENT_TITLE_7_2; break;
					case 2: title = MenuStrings.STR_ACHIVEMENT_TITLE_7_3; break;
					case 3: title = MenuStrings.STR_ACHIVEMENT_TITLE_7_4; break;
					case 4: title = MenuStrings.STR_ACHIVEMENT_TITLE_7_5; break;
				}
				break;
			case 8:
				switch(id){
					case 0: title = MenuStrings.STR_ACHIVEMENT_TITLE_8_1; break;
					case 1: title = MenuStrings.STR_ACHIVEMENT_TITLE_8_2; break;
					case 2: title = MenuStrings.STR_ACHIVEMENT_TITLE_8_3; break;
					case 3: title = MenuStrings.STR_ACHIVEMENT_TITLE_8_4; break;
					case 4: title = MenuStrings.STR_ACHIVEMENT_TITLE_8_5; break;
				}
				break;
			case 9:
				switch(id){
					case 0: title = MenuStrings.STR_ACHIVEMENT_TITLE_9_1; break;
					case 1: title = MenuStrings.STR_ACHIVEMENT_TITLE_9_2; break;
					case 2: title = MenuStrings.STR_ACHIVEMENT_TITLE_9_3; break;
					case 3: title = MenuStrings.STR_ACHIVEMENT_TITLE_9_4; break;
					case 4: title = MenuStrings.STR_ACHIVEMENT_TITLE_9_5; break;
				}
				break;
			case 10:
				switch(id){
					case 0: title = MenuStrings.STR_ACHIVEMENT_TITLE_10_1; break;
					case 1: title = MenuStrings.STR_ACHIVEMENT_TITLE_10_2; break;
					case 2: title = MenuStrings.STR_ACHIVEMENT_TITLE_10_3; break;
					case 3: title = MenuStrings.STR_ACHIVEMENT_TITLE_10_4; break;
					case 4: title = MenuStrings.STR_ACHIVEMENT_TITLE_10_5; break;
				}
				break;
		}
		return title;
	}
}
