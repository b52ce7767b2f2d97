/*
 * Plays levels through host presses, taps and contacts, and checks growth while held, placed items
 * and their lifetime, the bomb, first aid, traps, and monsters changing at zero hp.
 */
using UnityEngine;
using Xunit;

// Screen points: a world point (x, y) is tapped at (x + 320, y + 480).
public class PlayTests : GameTest
{
	[Fact]
	public void LevelOneHeroGrowsWhileHeldAndPassesOnTheCircle()
	{
		Start();
		Play(1);
		// Holding below the hero for 19 frames lights its sprite, scales it to 1.4 and plays the
		// grow sound four times; releasing restores the plain sprite.
		Do("press 320 100", "frames 19");
		Assert.Equal("Hero1Light", Sprite("Hero"));
		Assert.Equal(1.4f, Find("Hero").transform.localScale.x, 3);
		Assert.Equal(4, Count("play: bebig"));
		Do("release");
		Assert.Equal("Hero1", Sprite("Hero"));
		Do("touch Hero Circle", "frames 200");
		Assert.Equal("1", Text("LevelNumText"));
		Assert.Equal("0", Text("RestartNumText"));
		Assert.Equal(3, Count("play: ding"));
		// After the pass, Star3 has turned -1080 degrees, which is three full turns.
		Assert.Equal(-1080, Find("Star3").transform.eulerAngles.z);
	}

	[Fact]
	public void HoldGrowsTheNearestFishAtItsTypesRateButNotFromAnItem()
	{
		Start(true);
		Play(3);
		// Screen (170, 280) is world (-150, -200), near Fish1, and (470, 280) is world (150,
		// -200), near Fish2. Equal holds bring them to hp 9 and 6, so their types grow at
		// different rates.
		Do("press 170 280", "frames 35");
		Assert.Equal("SuperFishLight", Sprite("Fish1"));
		Do("release", "press 470 280", "frames 35", "release");
		Assert.Equal(9, Hp("Fish1"));
		Assert.Equal(6, Hp("Fish2"));
		Assert.Equal("SuperFish1", Sprite("Fish1"));
		// A hold on the first-aid spot, world (-200, 0), leaves Fish1 at 9.
		Do("press 120 480", "frames 35", "release");
		Assert.Equal(9, Hp("Fish1"));
		// After a trap hits Monster1, a hold at world (-150, 200) grows that monster to 5 while
		// Fish1 stays at 9.
		Do("tap 320 480", "touch Monster1 Trap/Circle", "press 170 680", "frames 35", "release");
		Assert.Equal(9, Hp("Fish1"));
		Assert.Equal(5, Hp("Monster1"));
	}

	[Fact]
	public void TappedItemsLiveTheirCircleAndShrinkAway()
	{
		Start(true);
		Play(2);
		// Screen (320, 130) is world (0, -350).
		Do("tap 320 480", "tap 320 130", "frames 2");
		Assert.True(Get<Collider2D>("Trap/Circle").enabled);
		Assert.True(Get<Collider2D>("Item/Circle").enabled);
		// Both items shrink below scale 1 while their circles stay enabled, and both are gone
		// thirty frames later.
		Assert.True(Find("Trap").transform.localScale.x < 1);
		Assert.True(Find("MovingItem").transform.localScale.x < 1);
		Do("frames 30");
		Assert.Null(Find("Trap"));
		Assert.Null(Find("MovingItem"));
	}

	[Fact]
	public void BombEndsTheGame()
	{
		Start(true);
		Play(2);
		Do("tap 520 480", "frames 5");
		Assert.NotNull(Find("GameOverPanel"));
		Assert.Equal(1, Count("play: bomb"));
		// The bomb moves the camera off x = 0, starts a fade, and clears the monsters and the
		// trap.
		Assert.NotEqual(0, Camera.main.transform.position.x);
		Assert.True(Get<CameraFade>("iTween Camera Fade").amount > 0);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Monster"));
		Assert.Null(Find("Trap"));
	}

	[Fact]
	public void MonstersTakeFirstAidAndTraps()
	{
		Start(true);
		Play(2);
		Do("tap 120 480", "touch Monster2 FirstAid/Circle");
		// First aid brings Monster2 to hp 10 and scale 1.6; two trap hits then leave hp 7 and
		// scale 1.4.
		Assert.Equal(10, Hp("Monster2"));
		Assert.Equal(1.6f, Find("Monster2").transform.localScale.x, 3);
		Do("frames 30", "tap 320 480", "touch Monster2 Trap/Circle", "touch Monster2 Trap/Circle");
		Assert.Equal(7, Hp("Monster2"));
		Assert.Equal(1.4f, Find("Monster2").transform.localScale.x, 3);
		Assert.Equal("20", Sprite("Damage(Clone)"));
	}

	[Fact]
	public void AMonsterAtZeroHpBecomesAFishAndTheLastOnePassesTheLevel()
	{
		Start(true);
		Play(4);
		// On level 4, Fish1 first turns Monster2, so the trap on Monster1 removes the last monster
		// and shows the pass panel.
		Do("hit Fish1 Monster2", "tap 320 480", "touch Monster1 Trap/Circle");
		Assert.Equal("Hero1", Find("Monster1").tag);
		Assert.Equal("Hero1", Sprite("Monster1"));
		Assert.NotNull(Get<HeroLevel2>("Monster1"));
		Assert.NotNull(Find("PassLevelPanel"));
	}

	[Fact]
	public void ADivideMonsterAtZeroHpSplitsInTwo()
	{
		Start(true);
		Play(3);
		Do("tap 320 480", "touch Monster2 Trap/Circle");
		Assert.Equal(MonsterType.Normal, Get<Monster1>("Monster2").mt);
		Assert.Equal("Monster1", Sprite("Monster2"));
		// The split copy sits under Monsters, which makes three monster-tagged objects.
		Assert.Equal("Monsters", Find("Monster(Clone)").transform.parent.name);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Monster").Length);
	}

	[Fact]
	public void GrowMonstersGrow()
	{
		Start(true);
		Play(4);
		// After 165 frames only the grow monster Monster2 has changed, to scale 1.2 and hp 3.
		Do("frames 165");
		Assert.Equal(1.2f, Find("Monster2").transform.localScale.x, 3);
		Assert.Equal(3, Hp("Monster2"));
		Assert.Equal(1f, Find("Monster1").transform.localScale.x, 3);
	}
}
