/*
 * Covers a fish meeting a monster, traps and poison acting on a fish, and how a level ends. Each
 * test opens a level with all levels unlocked, scripts "hit" and "touch" contacts, and checks
 * tags, sprite names and which component each object carries.
 */
using UnityEngine;
using Xunit;

// Level 2: Fish1 hp 3, Fish2 hp 2, Monster1 Normal hp 2, Monster2 Strong hp 4; on level 3
// Monster2 is a divide monster with hp 2, on level 5 a poison monster.
public class FishTests : GameTest
{
	[Fact]
	public void AStrongerFishTurnsTheMonsterIntoAFish()
	{
		Start(true);
		Play(2);
		// Fish1 (hp 3) beats Monster1 (hp 2): the monster loses Monster1 for a started HeroLevel2
		// and takes the fish tag and sprite.
		Do("hit Fish1 Monster1");
		Assert.Equal("Hero1", Find("Monster1").tag);
		Assert.Equal("Hero1", Sprite("Monster1"));
		Assert.Null(Get<Monster1>("Monster1"));
		Assert.True(Get<HeroLevel2>("Monster1").isGameStart);
		Assert.Equal("Hero1", Find("Fish1").tag);
	}

	[Fact]
	public void EqualSidesSwapAndAWeakerFishBecomesAMonster()
	{
		Start(true);
		Play(2);
		// Fish2 and Monster1 both have hp 2; the tie swaps them, so the fish takes the monster's
		// tag and sprite and the monster turns fish.
		Do("hit Fish2 Monster1");
		Assert.Equal("Monster", Find("Fish2").tag);
		Assert.Equal("Monster1", Sprite("Fish2"));
		Assert.Equal("Hero1", Find("Monster1").tag);
		// Fish1 (hp 3) loses to the Strong Monster2 (hp 4) and becomes a monster, while Monster2
		// keeps its StrongMonster sprite.
		Do("hit Fish1 Monster2");
		Assert.Equal("Monster", Find("Fish1").tag);
		Assert.Equal("StrongMonster", Sprite("Monster2"));
	}

	[Fact]
	public void ADivideMonsterTurnsAFishNotAboveItAndSplitsBeforeAStrongerOne()
	{
		Start(true);
		Play(3);
		// On level 3, Fish2 (hp 2) is not above the divide monster (hp 2), so it becomes a divide
		// monster itself.
		Do("hit Fish2 Monster2");
		Assert.Equal("DivideMonster", Sprite("Fish2"));
		Assert.Equal(MonsterType.Divide, Get<Monster1>("Fish2").mt);
		// Fish1 (hp 3) is stronger, so Monster2 drops to Normal and leaves a Monster(Clone) at its
		// own x, and Fish1 stays a fish.
		Do("hit Fish1 Monster2");
		Assert.Equal(MonsterType.Normal, Get<Monster1>("Monster2").mt);
		Assert.NotNull(Find("Monster(Clone)"));
		Assert.Equal(Find("Monster2").transform.position.x, Find("Monster(Clone)").transform.position.x);
		Assert.Equal("Hero1", Find("Fish1").tag);
	}

	[Fact]
	public void APoisonedFishIsCuredByHoldingElseBecomesAPoisonMonster()
	{
		Start(true);
		Play(5);
		// Both fish touch the poison monster. Screen (170, 280) is world (-150, -200), and holding
		// there cures Fish1, while Fish2 is left until it turns.
		Do("hit Fish1 Monster2", "hit Fish2 Monster2");
		Assert.Equal("ComPoised", Sprite("Fish1"));
		Assert.True(Get<HeroLevel2>("Fish2").isPoison);
		Do("press 170 280", "frames 95", "release");
		Assert.False(Get<HeroLevel2>("Fish1").isPoison);
		Assert.Equal("Hero1", Sprite("Fish1"));
		Do("frames 220");
		Assert.Equal("Monster", Find("Fish2").tag);
		Assert.Equal("PosionMonster", Sprite("Fish2"));
		Assert.Equal(MonsterType.Poison, Get<Monster1>("Fish2").mt);
		Assert.Equal("Hero1", Find("Fish1").tag);
	}

	[Fact]
	public void TurningTheLastMonsterPassesTheLevel()
	{
		Start(true);
		Play(4);
		Do("hit Fish1 Monster2");
		Assert.Null(Find("PassLevelPanel"));
		Do("hit Fish1 Monster1");
		Assert.NotNull(Find("PassLevelPanel"));
	}

	[Fact]
	public void ATrapTakingAFishToZeroMakesItAMonster()
	{
		Start(true);
		Play(2);
		// The centre tap lays a trap that takes Fish2 to zero, and the damage number shown has the
		// sprite "20".
		Do("tap 320 480", "touch Fish2 Trap/Circle");
		Assert.Equal("Monster", Find("Fish2").tag);
		Assert.Equal("Monster1", Sprite("Fish2"));
		Assert.Equal("20", Sprite("Damage(Clone)"));
	}

	[Fact]
	public void LosingTheLastFishEndsTheGame()
	{
		Start(true);
		Play(2);
		// A frame after each hit lets the game-over check run, so the panel appears only once no
		// fish is left.
		Do("hit Fish1 Monster2", "frames 1");
		Assert.Null(Find("GameOverPanel"));
		Do("hit Fish2 Monster2", "frames 1");
		Assert.NotNull(Find("GameOverPanel"));
	}
}
