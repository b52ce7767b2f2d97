/*
 * Checks sounds and pooled effects by driving the host with scripted actions, then reading the
 * captured console lines, active flags and sprite colours. Sound checks count "play:" lines in the
 * output, so each count is cumulative from Start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	[Fact]
	public void InGameMusicLoopsAndEndMusicFollowsGameOver()
	{
		Start(true);
		Play(2);
		// Two "play: title" lines after these frames alone show that the in-game music started a
		// second time.
		Do("frames 1985");
		Assert.Equal(2, Count("play: title"));
		// Screen (520, 480) is world (200, 0), where tapping sets off the bomb; the title count
		// stays at 2 while the end music plays twice.
		Do("tap 520 480", "frames 605");
		Assert.Equal(2, Count("play: title"));
		Assert.Equal(2, Count("play: over"));
		Assert.Equal(1, Count("play: bomb"));
	}

	[Fact]
	public void EffectsSpawnAndGoBackToTheirPools()
	{
		Start(true);
		Play(2);
		Do("tap 320 480", "touch Monster2 Trap/Circle");
		// The damage number is fetched once and kept, so the later checks show that this same
		// pooled object is hidden and then shown again at full alpha.
		GameObject number = Find("Damage(Clone)");
		Do("frames 20");
		Assert.False(number.activeSelf);
		Do("touch Fish1 Trap/Circle");
		Assert.True(number.activeSelf);
		Assert.Equal(1f, number.GetComponent<tk2dSprite>().color.a);
		Do("frames 20");
		Assert.False(number.activeSelf);
		// Two smoke spawns twenty frames apart must both be at full alpha, so a reused smoke
		// starts unfaded.
		Do("send ExplodeEffect CreateSmoke 0,0", "frames 20", "send ExplodeEffect CreateSmoke 0,0");
		Assert.All(Engine.Objects.Where(go => go.name == "Smoke(Clone)"), go => Assert.Equal(1f, go.GetComponent<tk2dSprite>().color.a));
		Do("send ExplodeEffect Vectory", "frames 130");
		Assert.Equal(3, Engine.Objects.Count(go => go.name == "Star1(Clone)"));
		Assert.Equal(2, Engine.Objects.Count(go => go.name == "Star2(Clone)"));
		Do("send ChangetoSmoke Vectory", "frames 80");
		ParticleSystem ps = Get<ParticleSystem>("ChangetoSmoke");
		Assert.True(ps.isPlaying);
		Assert.Equal(1, ps.particleCount);
		Assert.Equal("star", ps.renderer.material.name);
		Assert.Equal(-2.1f, ps.transform.position.z, 3);
		Assert.Null(Find("Bubble1"));
	}

	[Fact]
	public void ShowSetsTheBadge()
	{
		Start();
		Do("send GameController Show AwesomeStart");
		Assert.Equal("AwesomeStart", Sprite("Achievement"));
		Do("send GameController Show FirstLose", "send GameController Show Nothing");
		Assert.Equal("First Lose", Sprite("Achievement"));
		Assert.Equal(1, Count("wrong"));
	}
}
