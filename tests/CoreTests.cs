using UnityEngine;
using Xunit;

public class CoreTests
{
	[Fact]
	public void ALevelStartsAndAMissingOneGoesToTheMenus()
	{
		GameManager g = Play.Start(1, 1);
		Assert.Equal(GameManager.RUNNING, g.Status);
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
}
