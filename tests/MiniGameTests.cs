/*
 * Tests the tapping mini-game levels: scoring by tapping the children of pairs, the end panel, and
 * how the final score maps to stars.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGameTests : GameTest
{
	void Tap(Transform t)
	{
		// Turns a world position into the screen point the host expects by adding 320 to x and 480
		// to y.
		Do("tap " + (t.position.x + 320) + " " + (t.position.y + 480));
	}

	[Fact]
	public void TapsScoreForFortySecondsThenThePanelShowsTheStars()
	{
		Start(true);
		Play(9);
		Do("frames 20");
		Transform[] pairs = Engine.Objects.Where(go => go.name == "MiniGamePair(Clone)" && go.activeInHierarchy).Select(go => go.transform).ToArray();
		Assert.NotEmpty(pairs);
		Assert.All(pairs, p => Assert.Equal(290, Mathf.Abs(p.position.x)));
		// Tapping child 1 of the first pair scores a point and hides that pair; tapping child 0 of
		// the second pair takes the score back to 000.
		Tap(pairs[0].GetChild(1));
		Assert.Equal("001", Text("Score"));
		Assert.False(pairs[0].gameObject.activeSelf);
		Tap(pairs[1].GetChild(0));
		Assert.Equal("000", Text("Score"));
		Do("frames 2410");
		Assert.NotNull(Find("MiniGamePanel"));
		Assert.Equal("0", Text("GetScores"));
		Assert.Equal("20", Text("AllScores"));
		Assert.Equal(1, GameController.instance.starNum);
	}

	[Fact]
	public void OnLevel18TheTappedMonsterStays()
	{
		Start(true);
		Play(18);
		Do("tap 170 660");
		Assert.Equal("001", Text("Score"));
		Assert.NotNull(Find("Monster1"));
	}

	[Theory]
	[InlineData(42, 3)]
	[InlineData(30, 2)]
	[InlineData(20, 1)]
	public void StarsFollowTheLevelsThresholds(int score, int stars)
	{
		Start(true);
		Play(27);
		// The score is set straight on level 27's control so the thresholds can be checked without
		// tapping: 42 gives 3 stars, 30 gives 2 and 20 gives 1.
		Get<MiniGameControl>("Level27(Clone)").score = score;
		Do("frames 2410");
		Assert.Equal(score.ToString(), Text("GetScores"));
		Assert.Equal(stars, GameController.instance.starNum);
	}
}
