/*
 * Drives the Splash and MainMenu scenes with key presses, clicks and waits, then checks the drawn
 * GUI, the carousel transform and GameManager's stored state. Menu loads the menu and waits out
 * its opening sequence; Choose turns to a level and opens its view. The assertions show ten
 * carousel slots 36 degrees apart. Toolbar index i sits at yaw 36 × i, with level i + 1 in front.
 */
using UnityEngine;
using Xunit;

/// <summary>The splash and the main menu: carousel, level view, play timed, options, reset, about and help.</summary>
public class MenuTests : GameTest
{
	private static GameManager Manager { get { return GameManager.GetInstance(); } }

	/// <summary>
	/// Unity reports eulerAngles in the range 0 to 360, so a turn back to index 0 may read near 0
	/// or near 360.
	/// </summary>
	private static float Yaw { get { return Find("Carousel").transform.eulerAngles.y; } }

	/// <summary>The level's platform stands at the front of the ring, (0, y, -10).</summary>
	private static bool InFront(int level)
	{
		Vector3 position = Find("Carousel/Platform" + level).transform.position;
		// Both coordinates are compared within 0.01 to allow for rounding in the rotation.
		return Mathf.Abs(position.x) < 0.01f && Mathf.Abs(position.z + 10) < 0.01f;
	}

	/// <summary>
	/// The toolbar index is zero-based, so index 1 is level 2.
	/// </summary>
	private static bool Selected(int index) { return Shown("Toolbar [dot] selected=" + index + " of 10"); }

	/// <summary>Loads the menu and waits out the carousel's reset sequence.</summary>
	private static void Menu()
	{
		Host.Load("MainMenu");
		// 2.5 seconds covers the reset sequence; during it the carousel ignores input, as
		// TheCarouselRefusesInputWhileItDropsOrTurns shows.
		Seconds(2.5f);
	}

	/// <summary>From the menu: picks a level with the given click, waits out the turn, presses start and waits for the level view.</summary>
	private static void Choose(string click)
	{
		Click(click);
		// 0.6 s covers one carousel turn and 3 s the drop into the level view.
		Seconds(0.6f);
		Click("start");
		Seconds(3);
	}

	[Fact]
	public void SplashFadesItsLogosInTurnThenLoadsTheMainMenu()
	{
		Host.Load("Splash");
		// Only the studio logo is visible at first. Each logo takes 3.5 s before the next is fully
		// shown. 1.5 s after the title logo, MainMenu replaces the splash.
		Frames(1);
		Assert.Equal(1, Get<GUITexture>("Splash/StudioLogo").color.a);
		Assert.Equal(0, Get<GUITexture>("Splash/PublisherLogo").color.a);
		Assert.Equal(0, Get<GUITexture>("Splash/TitleLogo").color.a);
		Seconds(3.5f);
		Assert.False(Get<GUITexture>("Splash/StudioLogo").enabled);
		Assert.Equal(1, Get<GUITexture>("Splash/PublisherLogo").color.a);
		Seconds(3.5f);
		Assert.False(Get<GUITexture>("Splash/PublisherLogo").enabled);
		Assert.Equal(1, Get<GUITexture>("Splash/TitleLogo").color.a);
		Assert.Equal("Splash", Host.SceneName);
		Seconds(1.5f);
		Assert.Equal("MainMenu", Host.SceneName);
		// ButtonPressSound exists in the menu once it follows the splash.
		Assert.True(Find("ButtonPressSound"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ArrowKeysArrowButtonsAndDotsTurnTheCarousel()
	{
		Menu();
		// Each step turns 36 degrees: index 1 at 36, index 2 at 72.
		Key("right");
		Seconds(0.6f);
		Assert.True(Selected(1));
		Assert.Equal(36, Yaw, 1);
		Assert.True(InFront(2));
		Click("right");
		Seconds(0.6f);
		Assert.True(Selected(2));
		Assert.Equal(72, Yaw, 1);
		// The left key goes back to index 1; that step is not checked before the dot click.
		Key("left");
		Seconds(0.6f);
		// A dot jumps straight to its index: dot 6 gives 6 × 36 = 216 degrees with level 7 in
		// front.
		Click("dot:6");
		Seconds(0.6f);
		Assert.True(Selected(6));
		Assert.Equal(216, Yaw, 1);
		Assert.True(InFront(7));
		Click("left");
		Seconds(0.6f);
		Assert.True(Selected(5));
		Assert.Equal(180, Yaw, 1);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LeftFromLevel1WrapsToLevel10AndRightFromLevel10WrapsToLevel1()
	{
		Menu();
		// Left from index 0 wraps to index 9, which is 9 × 36 = 324 degrees with level 10 in
		// front; right from there wraps back to index 0.
		Key("left");
		Seconds(0.6f);
		Assert.True(Selected(9));
		Assert.Equal(324, Yaw, 1);
		Assert.True(InFront(10));
		Click("right");
		Seconds(0.6f);
		Assert.True(Selected(0));
		Assert.True(Yaw < 0.1f || Yaw > 359.9f);
	}

	[Fact]
	public void TheCarouselRefusesInputWhileItDropsOrTurns()
	{
		Host.Load("MainMenu");
		// After only two frames the carousel is still dropping, so every input here must be
		// ignored.
		Frames(2);
		Key("right");
		Click("right");
		Click("dot:4");
		Click("start");
		Seconds(2.5f);
		Assert.True(Selected(0));
		Assert.True(Shown(MenuStrings.STR_SELECT_LEVEL));
		// Four inputs land inside one turn. Only the first right is taken, so the carousel ends at
		// index 1.
		Key("right");
		Key("right");
		Click("left");
		Click("dot:5");
		Seconds(0.6f);
		Assert.True(Selected(1));
		Assert.Equal(36, Yaw, 1);
		Assert.True(InFront(2));
	}

	[Fact]
	public void TheLevelViewWaitsUntilEveryOtherPlatformHasDropped()
	{
		Menu();
		Carousel carousel = Get<Carousel>("Carousel");
		Click("start");
		// Polls up to 300 frames for dropFinished. Every platform except level 1's must then sit
		// at y −10.
		for (int frame = 0; frame < 300 && !carousel.dropFinished; frame++) Frames(1);
		Assert.True(carousel.dropFinished);
		for (int level = 2; level <= 10; level++)
			Assert.Equal(-10, Find("Carousel/Platform" + level).transform.position.y, 3);
	}

	[Fact]
	public void StartOnLevel10DoesNothingUntilLevels1To9AreComplete()
	{
		Menu();
		// Left from index 0 lands on level 10. While it is locked, start keeps the selection
		// screen with no timed button, and the level stays 1.
		Choose("left");
		Assert.True(Shown(MenuStrings.STR_SELECT_LEVEL));
		Assert.False(Shown("[playTimed]"));
		Assert.Equal(1, Manager.GetLevel());
		// With levels 1 to 9 complete, the menu is loaded again so it picks up the unlocked state.
		for (int level = 1; level <= 9; level++) Manager.LevelComplete(level);
		Menu();
		Choose("left");
		Assert.True(Shown("[playTimed]"));
		Assert.Equal(10, Manager.GetLevel());
		Assert.Equal("level10Unlocked", Find("Carousel/Platform10").renderer.material.mainTexture.name);
	}

	[Fact]
	public void ChoosingALevelShowsItsTablesYourBestAndItsAchievements()
	{
		// These are stored before the menu loads, so the level view reads them when it opens.
		Manager.EnterHighScore(3, 4200, false);
		Manager.EnterHighScore(3, 95.5f, true);
		Manager.AddAchievement(3, 3);
		Menu();
		Choose("dot:2");
		Assert.Equal(3, Manager.GetLevel());
		// 5000 and 2:05.00 are shown without being entered here. The player's own 4200 and 95.5 s
		// appear under the yourBest styles.
		Assert.True(Shown("Label \"5000\""));
		Assert.True(Shown("Label \"2:05.00\""));
		Assert.True(Shown("Label \"4200\" [yourBest]"));
		Assert.True(Shown("Label \"1:35.50\" [yourBestTime]"));
		// Achievement index 3 of level 3 shows under the title numbered 3_4, so titles run one
		// above the index; index 0's title stays off.
		Assert.True(Shown("Toggle \"" + MenuStrings.STR_ACHIVEMENT_TITLE_3_4 + "\" [achievement] on"));
		Assert.True(Shown("Toggle \"" + MenuStrings.STR_ACHIVEMENT_TITLE_3_1 + "\" [achievement] off"));
		Assert.True(Get<GUITexture>("Background/LevelPicture3").enabled);
		Assert.False(Get<GUITexture>("Background/MenuPicture").enabled);
		// The chosen platform rises to y 3 in front, while the others sit at −10.
		Assert.Equal(3, Find("Carousel/Platform3").transform.position.y, 3);
		Assert.True(InFront(3));
		Assert.Equal(-10, Find("Carousel/Platform1").transform.position.y, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PlayTimedShowsTheLoadingBarThenLoadsTheLevelInTimedMode()
	{
		Menu();
		Choose("dot:1");
		// One frame after the click, the loading label and bar are drawn while MainMenu is still
		// loaded. The Level2 scene follows within a second.
		Click("playTimed");
		Frames(1);
		Assert.True(Shown("Label \"" + MenuStrings.STR_LOADING + "\" [loadingText] @(642,"));
		Assert.True(Shown("Texture [loadingBar]"));
		Assert.Equal("MainMenu", Host.SceneName);
		Seconds(1);
		Assert.Equal("Level2", Host.SceneName);
		// The timed choice leaves gameMode at 1, and the level shows its timed intro.
		Assert.Equal(1, GameManager.GetInstance().gameMode);
		Assert.Equal("Level2", GameManager.GetInstance().levelSceneName);
		Frames(1);
		Assert.True(Shown(GameStrings.STR_TIMED_INTRO));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MainMenuButtonGoesBackFromTheLevelViewToTheCarousel()
	{
		Menu();
		Choose("dot:2");
		// Going back from level 3's view keeps index 2 at 72 degrees and returns every platform to
		// y 0. The menu picture replaces the level picture, and the carousel answers keys again
		// afterwards.
		Click("mainMenu");
		Seconds(3);
		Assert.True(Shown(MenuStrings.STR_SELECT_LEVEL));
		Assert.False(Shown("[playRegular]"));
		Assert.True(Selected(2));
		Assert.Equal(72, Yaw, 1);
		Assert.Equal(0, Find("Carousel/Platform1").transform.position.y, 3);
		Assert.Equal(0, Find("Carousel/Platform3").transform.position.y, 3);
		Assert.True(Get<GUITexture>("Background/MenuPicture").enabled);
		Assert.False(Get<GUITexture>("Background/LevelPicture3").enabled);
		Key("right");
		Seconds(0.6f);
		Assert.True(Selected(3));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OptionsAreKeptAndComeBackAfterReloadingTheMenu()
	{
		// The splash gets one frame before the menu, the same order in which the splash test finds
		// ButtonPressSound present.
		Host.Load("Splash");
		Frames(1);
		Menu();
		AudioSource music = Get<AudioSource>("MenuMusic"), click = Get<AudioSource>("ButtonPressSound");
		Assert.True(music.isPlaying);
		Click("options");
		// The click sound plays on the options press itself, while sound effects are still on.
		Assert.True(click.isPlaying);
		Seconds(0.6f);
		Click("Sound Effects");
		Click("Music");
		// Sound effects and music are turned off and the volume slider is set to 0.3. The music
		// stops within a frame, and the back click plays no sound.
		GUIHost.SetSlider(0.3f);
		Frames(1);
		Assert.False(music.isPlaying);
		Click("back");
		Assert.False(click.isPlaying);
		// Reloading the menu keeps all three settings: music stays silent, both toggles read off,
		// and slider and listener read 0.3. Turning music back on starts it at once.
		Menu();
		Assert.False(Get<AudioSource>("MenuMusic").isPlaying);
		Click("options");
		Frames(1);
		Assert.True(Shown("Toggle \"Sound Effects\" off"));
		Assert.True(Shown("Toggle \"Music\" off"));
		Assert.True(Shown("Slider value=0.30"));
		Assert.Equal(0.3f, AudioListener.volume, 3);
		Click("Music");
		Assert.True(Get<AudioSource>("MenuMusic").isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ResetAsksFirstThenNoKeepsEverythingAndYesClearsIt()
	{
		// Stored data that reset must clear: an achievement, a high score, two settings, and
		// levels 1 to 9, which unlock level 10.
		Manager.AddAchievement(2, 0);
		Manager.EnterHighScore(2, 900, false);
		Manager.SetSoundEffects(false);
		Manager.SetVolume(0.4f);
		for (int level = 1; level <= 9; level++) Manager.LevelComplete(level);
		Menu();
		Click("options");
		Click(MenuStrings.STR_RESET);
		Frames(1);
		// The confirm prompt replaces the reset button; No brings the button back and changes
		// nothing.
		Assert.True(Shown(MenuStrings.STR_RESET_CONFIRM));
		Assert.False(Shown("Button \"" + MenuStrings.STR_RESET + "\""));
		Click(MenuStrings.STR_NO);
		Frames(1);
		Assert.True(Shown("Button \"" + MenuStrings.STR_RESET + "\""));
		Assert.True(Manager.GetAchievement(2, 0));
		Assert.Equal(900, Manager.GetHighScore(2, false));
		Assert.False(Manager.GetSoundEffects());
		Click(MenuStrings.STR_RESET);
		Click(MenuStrings.STR_YES);
		Frames(1);
		// Yes clears scores and achievements and restores the defaults within a frame. It also
		// relocks level 10 and puts the locked texture back on its platform.
		Assert.False(Manager.GetAchievement(2, 0));
		Assert.Equal(0, Manager.GetHighScore(2, false));
		Assert.True(Shown("Toggle \"Sound Effects\" on"));
		Assert.Equal(1, AudioListener.volume);
		Assert.False(Manager.IsLevel10Unlocked());
		Assert.Equal("level10Locked", Find("Carousel/Platform10").renderer.material.mainTexture.name);
	}

	[Fact]
	public void AboutAndHelpOpenAndGoBackToTheMenu()
	{
		Menu();
		// About raises the carousel to between 2.8 and 3 and hides the level prompt; back lowers
		// it to 0 again.
		Click("about");
		Seconds(0.6f);
		Assert.True(Shown(MenuStrings.STR_ABOUT_TEXT));
		Assert.False(Shown(MenuStrings.STR_SELECT_LEVEL));
		Assert.InRange(Find("Carousel").transform.position.y, 2.8f, 3);
		Click("back");
		Seconds(0.6f);
		Assert.True(Shown(MenuStrings.STR_SELECT_LEVEL));
		Assert.Equal(0, Find("Carousel").transform.position.y, 3);
		Click("help");
		Seconds(0.6f);
		Assert.True(Shown(MenuStrings.STR_HELP_TEXT));
		Click("back");
		Seconds(0.6f);
		Assert.True(Shown(MenuStrings.STR_SELECT_LEVEL));
		Assert.Empty(Host.Errors);
	}
}
