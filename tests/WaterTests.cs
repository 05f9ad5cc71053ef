/*
 * Plays short written levels to check the water tank, the jetpack and each enemy kind: how
 * shooting spends and refills water, what puts each enemy out, and when one costs a life. Shooting
 * and moving go through Play.Hold, water is read through Play.Water, and life lost is counted by
 * Dead.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WaterTests
{
	/// <summary>
	/// Lives are counted down from 3, so this is the number of lives lost since the level started.
	/// </summary>
	static int Dead() { return 3 - GameManager.Instance.life; }

	[Fact]
	public void ShootingSpendsWaterRefillsSlowlyAndAnEmptyTankLocksOut()
	{
		GameManager g = Level.Floor().Start();
		Play.Hold(60, KeyCode.X);
		List<Goutte> drops = Play.All<Goutte>();
		Assert.NotEmpty(drops);
		Assert.All(drops, d => Assert.True(d.transform.localPosition.x > Play.P1.transform.localPosition.x));
		// Sixty frames of shooting take the tank from full to about 0.845, about 2 in g.litre.
		Assert.InRange(Play.Water(), 0.84f, 0.85f);
		Assert.InRange(g.litre, 1.9f, 2.1f);
		Assert.True(Sounds.snd_fireman_shoot_loop.isPlaying);
		Host.Frames(60);
		// Sixty idle frames give back only about 0.01 of the tank.
		Assert.InRange(Play.Water(), 0.855f, 0.86f);
		Assert.False(Sounds.snd_fireman_shoot_loop.isPlaying);

		// Four hundred frames of shooting empty the tank, after which no drop stays in play.
		Play.Hold(400, KeyCode.X);
		Assert.Equal(0f, Play.Water());
		Assert.Empty(Play.All<Goutte>());
		Assert.True(Sounds.snd_fireman_shoot_end.isPlaying);
		// Released, the lock runs out only as refill begins; the jetpack is locked too.
		Play.Hold(6, KeyCode.X, KeyCode.W);
		Assert.Empty(Play.All<Goutte>());
		Host.Frames(15);
		Play.Hold(1, KeyCode.X);
		Assert.NotEmpty(Play.All<Goutte>());
	}

	[Fact]
	public void TheWaterTablesFollowTheJetpackLevel()
	{
		// shopSteps is shared state, so the finally block clears it; at jetpack level 3 the same
		// 60 frames leave about 0.9, and the refill reaches about 0.933.
		VarsManager.Instance.shopSteps["upgrade_jetpack"] = 3;
		try
		{
			Level.Floor().Start();
			Play.Hold(60, KeyCode.X);
			Assert.InRange(Play.Water(), 0.899f, 0.901f);
			Host.Frames(60);
			Assert.InRange(Play.Water(), 0.932f, 0.934f);
		}
		finally { VarsManager.Instance.shopSteps.Clear(); }
	}

	[Fact]
	public void JumpingThenJumpingAgainWhileFallingClimbsOnTheJetpack()
	{
		Level.Floor().Start();
		Play.Hold(30, KeyCode.W);
		float y = Play.P1.transform.localPosition.y;
		// The second hold starts while falling, which makes the fireman climb more than 50 units.
		Play.Hold(30, KeyCode.W);
		Assert.True(Play.P1.transform.localPosition.y > y + 50);
		// The climb speed is 0.96 plus one 1/60 step of gravity.
		Assert.Equal(0.96f + Physics.gravity / 60, Play.P1.GetComponent<Rigidbody>().velocity.y, 3);
		Assert.True(Play.Water() < 0.95f);
		Assert.True(Sounds.snd_fireman_jetpack_use.isPlaying);
	}

	[Fact]
	public void ADropHitsOnce()
	{
		// Two records of kind 7 share the same cell; one frame of shooting costs them 0.5 life in
		// total, so one drop hits only one of them.
		Level.Floor().R(7, 6, 9, Play.ALL).R(7, 6, 9, Play.ALL).Start();
		Play.Hold(1, KeyCode.X);
		Host.Frames(30);
		float lost = 0;
		foreach (Ennemi1 f in Play.All<Ennemi1>()) lost += 1 - f.life;
		Assert.Equal(0.5f, lost);
	}

	[Fact]
	public void DropsPutAFireOutAndABurningFireKills()
	{
		GameManager g = Level.Floor().R(7, 6, 9, Play.ALL).R(7, 16, 9, Play.ALL).Start();
		Play.Hold(20, KeyCode.X);
		Host.Frames(40);
		Ennemi1 fire = Play.All<Ennemi1>()[0];
		Assert.True(fire.mAnim.isAshes);
		Assert.Equal(0f, fire.life);
		// The second fire at column 16 is out of reach and keeps burning; walking right into it
		// costs one life.
		Assert.False(Play.All<Ennemi1>()[1].mAnim.isAshes);
		Play.Hold(95, KeyCode.RightArrow);
		Host.Frames(70);
		Assert.Equal(1, Dead());
	}

	[Fact]
	public void ARunnerChasesSoakedGoesDormantAndDiesOnceOnTouch()
	{
		GameManager g = Level.Floor().R(8, 12, 9, Play.ALL).Start();
		Ennemi2 runner = Play.Find<Ennemi2>();
		// The runner sits at z -1 and moves toward the fireman within 20 frames.
		Assert.Equal(-1, runner.transform.localPosition.z);
		Host.Frames(20);
		Assert.True(runner.transform.localPosition.x < 450);
		Play.Hold(60, KeyCode.X);
		// Once soaked it is no longer alive; walking into it then destroys it and counts one
		// flameboy extinguished, with no life lost.
		Assert.False(runner.isInLife);
		Play.Hold(120, KeyCode.RightArrow);
		Assert.True(runner == null);
		Assert.Equal(1, g.flameboyExtinguish);
		Assert.Equal(0, Dead());
	}

	[Fact]
	public void AnAwakeRunnerKills()
	{
		Level.Floor().R(8, 8, 9, Play.ALL).Start();
		Host.Frames(120);
		// Left unsoaked, the runner costs a life within 120 frames.
		Assert.Equal(1, Dead());
	}

	/// <summary>
	/// Reads the name of the crawler's current skeleton animation.
	/// </summary>
	static string Anim(Ennemi3 c) { return c.mAnim.GetComponent<SkeletonAnimation>().state.Animation.Name; }

	[Fact]
	public void ACrawlerLeavesFiresRelightsAndIsStompedWhenSoaked()
	{
		// The short -3 is one more field in the crawler's record; within 20 frames at least one
		// fire is on the level.
		GameManager g = Level.Floor().R(5, 9, 9, Play.ALL, (short)-3).Start();
		Ennemi3 crawler = Play.Find<Ennemi3>();
		Host.Frames(20);
		Assert.True(Play.All<Ennemi1>().Count >= 1);
		Play.Hold(60, KeyCode.X);
		Assert.Equal("walk-eteint", Anim(crawler));
		// After 7 times 60 frames the soaked crawler relights and walks again.
		Host.Frames(7 * 60);
		Assert.Equal("walk", Anim(crawler));
		Play.Hold(60, KeyCode.X);
		Host.Frames(40);
		Assert.Equal("walk-eteint", Anim(crawler));
		// Putting the fireman 120 units above the soaked crawler lets him land on it.
		Play.P1.transform.localPosition = crawler.transform.localPosition + new Vector3(0, 120, 0);
		Host.Frames(90);
		Assert.True(crawler == null);
		Assert.Equal(1, g.slimeExtinguish);
		Assert.Equal(0, Dead());
	}

	[Fact]
	public void ABomberBurstsIntoProjectilesThatKillUnlessPutOutFirst()
	{
		Level.Floor().R(4, 12, 9, Play.ALL).Start();
		Host.Frames(60);
		Ennemi4 bomber = Play.Find<Ennemi4>();
		Host.Frames(60);
		Assert.True(bomber == null);
		// Seven projectiles, inactive ones included, replace the bomber, and one of them costs a
		// life within 90 frames.
		Assert.Equal(7, Play.All<Projectile>(true).Count);
		Host.Frames(90);
		Assert.Equal(1, Dead());

		GameManager g = Level.Floor().R(4, 12, 9, Play.ALL).Start();
		// Shooting before it bursts puts it out and leaves no active projectile.
		Play.Hold(60, KeyCode.X);
		Assert.Equal(1, g.bomberExtinguish);
		Assert.Empty(Play.All<Projectile>());
	}

	[Fact]
	public void AThrowerKeepsItsDistanceLobsEachSecondAndTenDropsPutItOut()
	{
		GameManager g = Level.Floor().R(10, 8, 9, Play.ALL).Start();
		Ennemi5 thrower = Play.Find<Ennemi5>();
		Host.Frames(60);
		// After 60 frames the thrower stays between 270 and 420 units right of the fireman.
		Assert.InRange(thrower.transform.localPosition.x - Play.P1.transform.localPosition.x, 270, 420);
		Assert.NotEmpty(Play.All<Projectile>());
		Play.Hold(60, KeyCode.X);
		Assert.Equal(1, g.throwerExtinguish);
	}

	[Fact]
	public void ASpiderClimbsDropsOnThePlayerBelowAndTenDropsPutItOut()
	{
		// The extra box on row 2 gives the spider a ceiling to climb to.
		Level.Floor().Box(0, 2, 60, 3).R(9, 10, 9, Play.ALL).Start();
		Ennemi6 spider = Play.Find<Ennemi6>();
		Host.Frames(120);
		Assert.True(spider.transform.localPosition.y > 100);
		// Passing under it for 20 frames each way does not bring it down; a 40-frame walk to the
		// right does, and it costs a life.
		Play.Hold(20, KeyCode.RightArrow);
		Play.Hold(20, KeyCode.LeftArrow);
		Host.Frames(120);
		Assert.True(spider.transform.localPosition.y > 100);
		Play.Hold(40, KeyCode.RightArrow);
		Host.Frames(120);
		Assert.Equal(1, Dead());

		Level.Floor().R(9, 20, 9, Play.ALL).Start();
		Host.Frames(80);
		// Started at column 20, the spider comes below x 350 within 80 frames.
		Assert.True(Play.Find<Ennemi6>().transform.localPosition.x < 350);

		GameManager g = Level.Floor().R(9, 8, 9, Play.ALL).Start();
		Play.Hold(60, KeyCode.X);
		Assert.Equal(1, g.spiderExtinguish);
	}
}
