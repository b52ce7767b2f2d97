/*
 * Checks the level select screen, saved progress, restarts, star scoring and pause. Progress sits
 * in the prefs file under the test's own folder, so a second Start rebuilds the scene while
 * keeping what the last run saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
	[Fact]
	public void FirstRunOpensOnlyLevelOneAndProgressSurvivesARestart()
	{
		Start();
		// A first run writes the pass info itself; only its opening entries are checked.
		Assert.StartsWith("levePassInfo=0,1,0,1,0,0,2,0,0,", File.ReadAllText(PrefsFile));
		Assert.Equal("OpenButton", Sprite("Level1Button/Background"));
		Assert.Equal("LockedButton", Sprite("Level2Button/Background"));
		Assert.Null(Find("Level2Button/Star"));
		Do("click Level2Button");
		Assert.Null(Find("Level2(Clone)"));
		// Touching the circle passes level 1. The second Start then reloads from the saved file,
		// which shows three stars on level 1 and level 2 open.
		Do("click Level1Button", "touch Hero Circle");
		Start();
		Assert.Equal("3Star", Sprite("Level1Button/Background"));
		Assert.Equal("OpenButton", Sprite("Level2Button/Background"));
	}

	[Fact]
	public void AnOpenLevelIsCopiedUnderPlayBgAndItsStartButtonStartsTheGame()
	{
		Start(true);
		Do("click Level2Button");
		Assert.Equal("PlayBg", Find("Level2(Clone)").transform.parent.name);
		Assert.Null(Find("LevelPanel"));
		Assert.False(Get<Monster1>("Monster1").isGameStart);
		Do("click Level\\u001CStartButton");
		Assert.True(Get<Monster1>("Monster1").isGameStart);
		Assert.Null(Find("Level\\u001CStartButton"));
		Assert.Equal(1, Count("play: title"));
	}

	[Fact]
	public void BackFromAPassedLevelOpensTheNextOne()
	{
		Start();
		Play(1);
		Do("touch Hero Circle", "send SelectLevel BackToLevelSelect");
		Assert.Null(Find("Level1(Clone)"));
		Assert.Null(Find("PassLevelPanel"));
		Assert.Equal("OpenButton", Sprite("Level2Button/Background"));
		Do("click Level2Button");
		Assert.NotNull(Find("Level2(Clone)"));
		// Losing both fish on level 2 and going back must leave it open but unpassed, as the plain
		// OpenButton sprite shows.
		Do("click Level\\u001CStartButton", "hit Fish1 Monster2", "hit Fish2 Monster2", "frames 1", "send SelectLevel BackToLevelSelect");
		Assert.Equal("OpenButton", Sprite("Level2Button/Background"));
	}

	[Fact]
	public void AfterBackFromLevelOneOneClickOpensOneLevel()
	{
		Start();
		Play(1);
		Do("send SelectLevel BackToLevelSelect", "click Level1Button");
		// Going back and clicking again must leave exactly one copy of the level.
		Assert.Single(Engine.Objects, go => go.name == "Level1(Clone)");
	}

	[Fact]
	public void RestartsAreCountedAndTheBestStarsKept()
	{
		Start();
		Play(1);
		Do("touch Hero Circle");
		// After four restarts, the second pass shows a restart counter of 4 and scores 2 stars,
		// yet the button keeps the earlier 3 stars.
		for (int i = 0; i < 4; i++) {
			Do("send SelectLevel Restart");
		}
		Do("touch Hero Circle");
		Assert.Equal("4", Text("RestartNumText"));
		Assert.Equal(2, GameController.instance.starNum);
		Do("send SelectLevel BackToLevelSelect");
		Assert.Equal("3Star", Sprite("Level1Button/Background"));
		// Replaying from the select screen sets the restart counter back to 0.
		Play(1);
		Do("touch Hero Circle");
		Assert.Equal("0", Text("RestartNumText"));
	}

	[Theory]
	[InlineData(3, 3)]
	[InlineData(9, 2)]
	[InlineData(10, 1)]
	public void StarsFollowTheRestarts(int restarts, int stars)
	{
		Start();
		Play(1);
		for (int i = 0; i < restarts; i++) {
			Do("send SelectLevel Restart");
		}
		// The extra frames let one "ding" play for each star earned.
		Do("touch Hero Circle", "frames 200");
		Assert.Equal(stars, GameController.instance.starNum);
		Assert.Equal(stars, Count("play: ding"));
	}

	[Fact]
	public void PauseHoldsTheCircleAndTheMiniGameClockUntilResumeOrBack()
	{
		Start(true);
		Play(1);
		// With the time scale at zero, the circle's angle and the mini game's clock must hold
		// still; Resume sets the scale back to 1 and the clock runs again.
		Do("frames 10", "send SelectLevel Pause", "frames 60");
		Assert.Equal(0, Time.timeScale);
		float turn = Find("Circle").transform.eulerAngles.z;
		Do("frames 60");
		Assert.Equal(turn, Find("Circle").transform.eulerAngles.z);
		Do("send SelectLevel BackToLevelSelect");
		Play(9);
		Do("frames 60");
		// After sixty frames on level 9, the clock has moved off "40.0".
		Assert.NotEqual("40.0", Text("Time"));
		Do("send SelectLevel Pause", "frames 60");
		string clock = Text("Time");
		Do("frames 120");
		Assert.Equal(clock, Text("Time"));
		Do("send SelectLevel Resume", "frames 60");
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(clock, Text("Time"));
	}
}
