using UnityEngine;
using Xunit;

/// <summary>The start: the example's scenes joined as the game joins them.</summary>
public class StartTests : GameTest
{
	[Fact]
	public void PlayOnLevel1ThenRegularLoadsLevel1InRegularModeWithTheIntro()
	{
		Host.Load("MainMenu");
		Seconds(2.5f);
		Click("start");
		Seconds(3);
		Click("playRegular");
		Seconds(1.5f);
		Assert.Equal("Level1", Host.SceneName);
		Assert.Equal(0, GameManager.GetInstance().gameMode);
		Frames(1);
		Assert.True(Shown("Press SPACE to start"));
		Assert.False(Shown(GameStrings.STR_TIMED_INTRO));
	}
}
