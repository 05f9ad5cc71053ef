/*
 * Runs the game a frame at a time: a test starts a level with Play.Start or Level.Floor().Start,
 * holds keys with Play.Hold, advances with Host.Frames, then checks the GameManager, the player
 * and spawned objects. VarsManager.GameMode is static and shared between tests. The last two tests
 * use ListOf and Tweener alone, with no level.
 */
using UnityEngine;
using Xunit;

public class CoreTests
{
	[Fact]
	public void ALevelStartsAndAMissingOneGoesToTheMenus()
	{
		GameManager g = Play.Start(1, 1);
		Assert.Equal(GameManager.RUNNING, g.Status);
		// Positions are compared as ToString text, which keeps up to two decimals, so this expects
		// exactly "(-350, -150.5, -1)".
		Assert.Equal(new Vector3(-350, -150.5f, -1).ToString(), Play.P1.transform.localPosition.ToString());
		Host.Frames(31);
		Assert.Equal("0.01667", g.labelFPS.text);

		Play.Start(9, 9);
		Assert.Equal("SceneMenus", Engine.SceneName);
		Assert.Equal(GameManager.NOT_STARTED, GameManager.Instance.Status);
	}

	[Fact]
	public void DeathReturnsToTheHydrantTwiceThenTheGameIsOver()
	{
		GameManager g = Play.Start(1, 1);
		Play.Hold(30, KeyCode.RightArrow);
		Vector3 hydrant = new Vector3(-250, -150, 0);
		// Runs for life 2 then 1: each death, 61 frames on, leaves one life fewer, a blink time
		// above 1, full water and the player back at the hydrant's x of -250.
		for (int life = 2; life >= 1; life--)
		{
			Play.Hold(40, KeyCode.X);
			Play.P1.laMort();
			Host.Frames(61);
			Assert.Equal(life, g.life);
			Assert.True(Play.P1.getTimeBlink() > 1f);
			Assert.True(Play.P1.IsFullWater());
			Assert.Equal(hydrant.x, Play.P1.transform.localPosition.x);
			Host.Frames(80);
		}
		Play.P1.laMort();
		Host.Frames(61);
		Assert.Equal(GameManager.GAME_OVER, g.Status);
	}

	[Fact]
	public void GiveBonusThrowsCoinsThatLandAndATankWhenNotFull()
	{
		GameManager g = Level.Floor().Start();
		Play.Hold(60, KeyCode.X);
		GameManager.GiveBonus(new Vector3(2f, -0.3f, 0), 4);
		Host.Frames(120);
		System.Collections.Generic.List<Coin> coins = Play.All<Coin>();
		Assert.Equal(4, coins.Count);
		foreach (Coin c in coins) Assert.Equal(-162.5f, c.transform.localPosition.y, 1);
		Assert.Single(Play.All<Tank>());
	}

	[Fact]
	public void OptionalFieldsKeepRecordsAlignedAndEachRecordAppearsInItsModes()
	{
		// A tile with every optional field, one in mode 2 only, one in modes 1 and 4, then a coin.
		Level level = Level.Floor().R(0, 4, 10, Play.ALL | 1 | 2 | 4 | 8, (byte)3, (short)90, (byte)1, (short)5, (short)6)
			.R(0, 5, 10, 32, (byte)4).R(0, 6, 10, 16 | 64, (byte)5).R(3, 8, 9, Play.ALL);
		// Going by the values and the asserts, the tile byte comes first, flag 1 adds the short
		// angle, 2 the flip byte, 4 and 8 the x and y offsets; flag 32 is mode 2 and 16 | 64 modes
		// 1 and 4.
		foreach (int mode in new int[] { 1, 2, 4 })
		{
			level.Start();
			VarsManager.GameMode = mode;
			LevelLoader.Initialize(3, 99);
			Assert.Equal(2, GameManager.decors.Length);
			Assert.Equal(mode == 2 ? "tile4" : "tile5", GameManager.decors[1].sprite.spriteName);
			Assert.Single(Play.All<Coin>());
		}
		Assert.Equal("tile3", GameManager.decors[0].sprite.spriteName);
		Assert.Equal(new Vector3(0, 180, 90).ToString(), GameManager.decors[0].sprite.transform.localEulerAngles.ToString());
		// GameMode is static, so it goes back to 1 for the tests that follow.
		VarsManager.GameMode = 1;
	}

	[Fact]
	public void ListOfGrowsShiftsOnRemoveAndKeepsItsBounds()
	{
		ListOf<string> l = new ListOf<string>(2);
		Assert.Empty(l.ToArray());
		for (int i = 0; i < 5; i++) l.Add("s" + i);
		Assert.Equal("s1", l.Remove(1));
		Assert.Equal(new string[] { "s0", "s2", "s3", "s4" }, l.ToArray());
		Assert.Null(l[4]);
		Assert.Null(l[-1]);
		Assert.Null(l.Remove("none"));
	}

	[Fact]
	public void ATweenReachesItsEndTurnsBackWhenLoopingAndStopsWhenDisabled()
	{
		// Moving 5 per unit of Update, 3 units would pass 10 and stop there; the next unit turns
		// back to 5, with direction -5.
		Tweener t = new Tweener(0, 10, 5, true, true);
		t.Update(3);
		Assert.Equal(10, t.GetValue());
		t.Update(1);
		Assert.Equal(5, t.GetValue());
		Assert.Equal(-5, t.GetSens());
		t.Disable();
		t.Update(2);
		Assert.Equal(0, t.GetValue());
		Assert.Equal(0, t.GetSens());
		Tweener once = new Tweener(0, 10, 5, false, false);
		once.Update(1);
		Assert.Equal(0, once.GetValue());
		once.Activate();
		once.Update(3);
		Assert.Equal(10, once.GetValue());
		Assert.Equal(0, once.GetSens());
	}
}
