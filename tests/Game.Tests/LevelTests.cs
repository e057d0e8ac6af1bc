using UnityEngine;
using Xunit;

/// <summary>A level as the example's layout joins it: intro, rolling, pins, score, pause, out of bounds and game over.</summary>
public class LevelTests : GameTest
{
	/// <summary>The ball rolls through a pin set: the first `pins` pins are hit and turned over, then the ball leaves.</summary>
	private static void Bowl(int set, int pins)
	{
		Enter("PinSet" + set);
		for (int pin = 0; pin < pins; pin++)
		{
			GameObject pinObject = Find("PinSet" + set + "/Pin" + pin);
			Host.Collide(pinObject, Find("Ball"));
			// Euler angles (0, 90, 90) turn the pin so its up axis is no longer vertical; the
			// collision alone would leave it standing.
			pinObject.transform.localEulerAngles = new Vector3(0, 90, 90);
		}
		Frames(2);
		Host.Trigger(Find("PinSet" + set), Find("Ball"), false);
	}

	private static void LeaveGameOver(string button, string name)
	{
		GUIHost.SetText(name);
		// One frame runs so the GUI draws with the typed name before the button click is answered.
		Frames(1);
		Click(button);
	}

	// ---- intro, rolling, camera, sounds ----

	[Fact]
	public void TimedIntroWaitsWithTimeFrozenUntilSpace()
	{
		// The level is loaded by hand instead of through StartLevel, which would press SPACE, so
		// the intro can be watched.
		GameManager.GetInstance().gameMode = 1;
		GameManager.GetInstance().levelSceneName = "Level1";
		Host.Load("Level1");
		Frames(2);
		float frozenAt = Time.timeSinceLevelLoad;
		Frames(30);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(frozenAt, Time.timeSinceLevelLoad);
		Assert.Equal(Vector3.zero, Find("Ball").rigidbody.angularVelocity);
		Assert.True(Shown(GameStrings.STR_TIMED_INTRO));
		Assert.True(Shown(GameStrings.STR_SPACE_TO_START));
		Key("space");
		Frames(2);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, GameMenu.gameMenu.state);
		Assert.True(Time.timeSinceLevelLoad > frozenAt);
		Assert.True(Find("GameMusic(Clone)").audio.isPlaying);
		Assert.True(Shown("[pause]"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BallRollsDownTheSlopeAndHorizontalSteersByControlDirection()
	{
		StartLevel();
		Transform ball = Find("Ball").transform;
		Rigidbody body = ball.rigidbody;
		Vector3 start = ball.position;
		Seconds(1);
		// With no steering yet, one second should carry the ball over 1 forward in z and 0.5 down,
		// with x unchanged to two decimals.
		Assert.True(ball.position.z > start.z + 1);
		Assert.True(ball.position.y < start.y - 0.5f);
		Assert.Equal(start.x, ball.position.x, 2);
		Host.SetAxis("Horizontal", 1);
		Seconds(1);
		Assert.True(body.velocity.x > 1);
		Host.SetAxis("Horizontal", -1);
		Seconds(1);
		Assert.True(body.velocity.x < -1);
		// Inverted controls: right steers left.
		Get<BowlingBall>("Ball").controlDirection = -1;
		Host.SetAxis("Horizontal", 1);
		Seconds(1);
		Assert.True(body.velocity.x < -1);
		Assert.True(body.velocity.z > 1);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CameraFollowsTheMovingBall()
	{
		StartLevel();
		Transform cam = Camera.main.transform;
		GameObject ball = Find("Ball");
		// Velocity is set directly instead of waiting for the roll; the camera must then trail the
		// ball by 3 to 6 units horizontally and face it within about 26 degrees, the angle whose
		// cosine is 0.9.
		ball.rigidbody.velocity = new Vector3(0, -2.5f, 5);
		Seconds(4);
		Vector3 offset = ball.transform.position - cam.position;
		Assert.True(ball.transform.position.z > 25);
		Assert.True(cam.position.z > 15);
		Assert.InRange(new Vector3(offset.x, 0, offset.z).magnitude, 3, 6);
		Assert.True(Vector3.Dot(cam.forward, offset.normalized) > 0.9f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BallOffTheSlopePlaysAirAndOnItARollClip()
	{
		StartLevel();
		GameObject ball = Find("Ball");
		// Scenes.Ground gives the slope height at a z; the test expects 1 above it to count as
		// airborne and 0.5 above as rolling.
		ball.transform.position = new Vector3(0, Scenes.Ground(100) + 1, 100);
		Frames(3);
		Assert.True(Find("Main Camera/RollAir").audio.isPlaying);
		Assert.False(Find("Main Camera/RollSlow").audio.isPlaying);
		ball.transform.position = new Vector3(0, Scenes.Ground(100) + 0.5f, 100);
		Frames(3);
		Assert.False(Find("Main Camera/RollAir").audio.isPlaying);
		Assert.True(Find("Main Camera/RollSlow").audio.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PinsStandOnTheSlopeAfterStart()
	{
		StartLevel();
		Transform pin = Find("PinSet3/Pin9").transform;
		Assert.Equal(Scenes.Ground(pin.position.z), pin.position.y, 3);
		Assert.Empty(Host.Errors);
	}

	// ---- pins and pin sets, score display ----

	[Fact]
	public void APinScoresTenAndAFullSetAStrikeWithItsPicture()
	{
		StartLevel();
		Bowl(0, 1);
		Assert.Equal(10, PlayerData.GetScore());
		Bowl(1, 10);
		Seconds(0.5f);
		// Expected total: 10 from the single pin in set 0, then 100 for the ten pins in set 1 plus
		// the strike bonus.
		Assert.Equal(10 + 100 + PinSet.STRIKE_BONUS, PlayerData.GetScore());
		Assert.True(Shown("Texture [StrikeEffect]"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StrikesRaiseTheFrameMultiplierAndThreeInARowPayTheTurkey()
	{
		StartLevel();
		for (int set = 0; set < 2; set++) { Bowl(set, 10); Seconds(3); }
		Assert.False(Shown("Texture [StrikeEffect]"));
		Bowl(2, 10);
		Seconds(0.5f);
		// The expected total counts 600 for each of the three strike sets plus the turkey bonus,
		// and the turkey picture shows instead of the strike one.
		Assert.Equal(3 * 600 + PlayerData.TURKEY_BONUS_AMOUNT, PlayerData.GetScore());
		Assert.True(Shown("Texture [TurkeyEffect]"));
		Assert.False(Shown("Texture [StrikeEffect]"));
		Bowl(3, 9);
		Seconds(4);
		// The multipliers of the first four sets must read 1, 2 and 3 for the strikes, then 0 for
		// the nine-pin set.
		Assert.Equal(new[] { 1, 2, 3, 0 }, PlayerData.frameBonus[..4]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AllStrikesWinAchievement0AndTheAchievementsWindowListsIt()
	{
		StartLevel();
		for (int set = 0; set < 9; set++) { Bowl(set, 10); Seconds(0.5f); }
		Assert.False(GameManager.GetInstance().GetAchievement(1, 0));
		Bowl(9, 10);
		Seconds(4.5f);
		Assert.True(GameManager.GetInstance().GetAchievement(1, 0));
		Assert.True(PlayerData.newAchievements[0]);
		Assert.True(Shown("Label [achieveTitle]"));
		Assert.True(Shown(MenuStrings.STR_ACHIVEMENT_TITLE_1_1));
		Assert.False(Shown(MenuStrings.STR_ACHIVEMENT_TITLE_1_2));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ScoreTextShowsTheScoreAndTheDisplayedScoreCountsUpToIt()
	{
		StartLevel();
		Bowl(0, 10);
		Seconds(0.5f);
		// The text shows the full 600 at once, while displayScore is still between 1 and 599 half
		// a second in; four seconds in it has reached 600.
		Assert.Equal("600", Get<GUIText>("Score").text);
		Assert.InRange(PlayerData.displayScore, 1, 599);
		Seconds(3.5f);
		Assert.Equal(600, PlayerData.displayScore);
		Assert.Empty(Host.Errors);
	}

	// ---- pause and out of bounds ----

	[Fact]
	public void EscapePausesTheGameAndResumeRunsItAgain()
	{
		StartLevel();
		Key("escape");
		float pausedAt = Time.timeSinceLevelLoad;
		Frames(10);
		Assert.Equal(2, GameMenu.gameMenu.state);
		Assert.Equal(pausedAt, Time.timeSinceLevelLoad);
		Assert.False(Find("GameMusic(Clone)").audio.isPlaying);
		Assert.True(Shown("Label [pauseTitle]"));
		Click("resume");
		Frames(1);
		Assert.Equal(1, GameMenu.gameMenu.state);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Find("GameMusic(Clone)").audio.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseButtonOpensTheWindowWithSoundMusicAndVolume()
	{
		StartLevel();
		Click("pause");
		Assert.Equal(2, GameMenu.gameMenu.state);
		// One click each turns sound effects and music off, and the slider value 0.3 becomes the
		// volume after a frame.
		Click("Sound Effects");
		Click("Music");
		GUIHost.SetSlider(0.3f);
		Frames(1);
		Assert.False(GameManager.GetInstance().GetSoundEffects());
		Assert.False(GameManager.GetInstance().GetMusic());
		Assert.Equal(0.3f, GameManager.GetInstance().GetVolume(), 3);
		Assert.True(Shown("Toggle \"Music\" off"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseRestartReloadsTheLevelAndQuitLoadsTheMainMenu()
	{
		StartLevel();
		GameObject oldBall = Find("Ball");
		Key("escape");
		Click("restart");
		Frames(1);
		Assert.Equal("Level1", Host.SceneName);
		// A destroyed GameObject tests false through UnityEngine.Object's bool conversion, so this
		// shows the restart replaced the old ball.
		Assert.False(oldBall);
		Assert.True(Find("Ball"));
		Assert.Equal(0, GameMenu.gameMenu.state);
		Key("space");
		Frames(2);
		Key("escape");
		Click("quit");
		Assert.Equal("MainMenu", Host.SceneName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OutOfBoundsStopsTheGameAndItsButtonsRestartOrGoToTheMenu()
	{
		StartLevel();
		Bowl(0, 1);
		// SendMessage calls the out-of-bounds handler directly rather than rolling the ball off.
		Find("GameMenu").SendMessage("OutOfBounds");
		Frames(1);
		Assert.Equal(4, GameMenu.gameMenu.state);
		Assert.Equal(0, Time.timeScale);
		// displayScore is expected to jump to the full 10 at once, though counting up otherwise
		// takes seconds.
		Assert.Equal(10, PlayerData.displayScore);
		Assert.True(Shown(GameStrings.STR_OUT_OF_BOUNDS));
		Click("restart");
		Frames(1);
		Assert.Equal("Level1", Host.SceneName);
		Assert.Equal(0, GameMenu.gameMenu.state);
		Find("GameMenu").SendMessage("OutOfBounds");
		Click("menu");
		Assert.Equal("MainMenu", Host.SceneName);
		Assert.Empty(Host.Errors);
	}

	// ---- game over ----

	[Fact]
	public void RegularGameOverShowsTheScoreAndKeepsTheNameAndBest()
	{
		StartLevel(2);
		for (int set = 0; set < 10; set++) { Bowl(set, set < 6 ? 10 : 1); Seconds(0.5f); }
		int score = PlayerData.GetScore();
		Seconds(3);
		Assert.Equal(1, GameMenu.gameMenu.state);
		Seconds(1);
		Assert.Equal(3, GameMenu.gameMenu.state);
		Assert.True(Shown(GameStrings.STR_YOUR_SCORE + score));
		LeaveGameOver("menu", "Ann");
		Assert.Equal("MainMenu", Host.SceneName);
		LocalHighScore table = new LocalHighScore();
		table.SetData(2);
		// The run's score is expected at 3840, fourth of the five entries, which is why index 3
		// holds Ann.
		Assert.Equal(new[] { 7000, 6000, 4500, 3840, 3500 }, table.topScores);
		Assert.Equal("Ann", table.topNames[3]);
		Assert.Equal(score, GameManager.GetInstance().GetHighScore(2, false));
		Assert.Equal(1, PlayerPrefs.GetInt(PrefStrings.PREF_LEVEL_COMPLETE + 2));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HighScoresAreKeptPerLevelAndModeAndRestartAlsoSubmits()
	{
		StartLevel(2);
		for (int set = 0; set < 10; set++) { Bowl(set, 10); Seconds(0.5f); }
		Seconds(4);
		LeaveGameOver("restart", "A name longer than fifteen");
		Assert.Equal("Level2", Host.SceneName);
		LocalHighScore table = new LocalHighScore();
		table.SetData(2);
		// The typed name is cut to its first 15 characters, and ten strikes give 6300, second in
		// the table.
		Assert.Equal("A name longer t", table.topNames[1]);
		Assert.Equal(6300, table.topScores[1]);
		Assert.Equal(6300, GameManager.GetInstance().GetHighScore(2, false));
		Assert.Equal(0, GameManager.GetInstance().GetHighScore(1, false));
		Assert.Equal(0, GameManager.GetInstance().GetHighScore(2, true));
		table.SetData(1);
		Assert.DoesNotContain("A name longer t", table.topNames);
		// 102 follows the numbering the timed test reads with 101, so this is the timed table for
		// level 2.
		table.SetData(102);
		Assert.DoesNotContain("A name longer t", table.topNames);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TimedRunWithAPinInEverySetQualifiesAndEntersItsFinalTime()
	{
		StartLevel(1, 1);
		for (int set = 0; set < 10; set++) Bowl(set, 1);
		Seconds(4.5f);
		Assert.Equal(3, GameMenu.gameMenu.state);
		// The final time is the elapsed level time less the bonus, which is expected as 0.5 after
		// ten sets of one pin.
		float finalTime = Time.timeSinceLevelLoad - PlayerData.GetTimeBonus();
		Assert.Equal(0.5f, PlayerData.GetTimeBonus(), 3);
		Assert.Equal(finalTime, GameManager.GetInstance().GetHighScore(1, true), 3);
		Assert.True(GameManager.GetInstance().GetAchievement(1, 2));
		Assert.True(Shown(GameStrings.STR_YOUR_TIME));
		Assert.True(Shown(MenuStrings.STR_ACHIVEMENT_TITLE_1_3));
		LeaveGameOver("menu", "Bea");
		LocalHighScore table = new LocalHighScore();
		table.SetData(101);
		Assert.Equal("Bea", table.topNames[0]);
		// Timed entries are stored as the magic number minus the time in hundredths, so a faster
		// time stores a higher number; 12.34 seconds stores the number less 1234.
		Assert.Equal(GameManager.TIMED_HIGHSCORE_MAGIC_NUMBER - (int)Mathf.Round(finalTime * 100), table.topScores[0]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TimedRunMissingASetDoesNotQualify()
	{
		StartLevel(1, 1);
		// Set 6 gets no pin, so the run is expected not to qualify (state 6), yet the level is
		// still marked complete.
		for (int set = 0; set < 10; set++) Bowl(set, set == 6 ? 0 : 1);
		Seconds(4.5f);
		Assert.Equal(6, GameMenu.gameMenu.state);
		Assert.True(Shown(GameStrings.STR_TIMED_NO_QUALIFY_EXPLAIN));
		Assert.Equal(0, GameManager.GetInstance().GetHighScore(1, true));
		Assert.False(GameManager.GetInstance().GetAchievement(1, 2));
		Assert.Equal(1, PlayerPrefs.GetInt(PrefStrings.PREF_LEVEL_COMPLETE + 1));
		Assert.Empty(Host.Errors);
	}
}
