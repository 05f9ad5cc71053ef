/*
 * Builds small levels from records on a floor, plays them through held keys and frame counts, and
 * checks what each kind of record does: tiles and walls, hurt tiles and the hydrant, pickups,
 * teleporters, hints, switches and platforms, bubbles and bosses, the pet and the exit. Each
 * record's second value fits an x of 50 times it minus 500: 4 gives -300, 6 gives -200, 20 gives
 * 500.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// OR-ed into the flags of records that carry a number such as 501, later read back with
	/// VarsManager.getSecret.
	/// </summary>
	const int TAG = 128;

	[Fact]
	public void TilesAreTurnedFlippedAndOffsetAndWallsHoldThePlayer()
	{
		// Flip 3 turns the first sprite 180 on both x and y besides its 90 angle; the second
		// record's offsets 7 and -3 move only its sprite, not the decor.
		Level.Floor().R(0, 4, 10, Play.ALL | 1 | 2, (byte)5, (short)90, (byte)3).R(0, 5, 10, Play.ALL | 4 | 8, (byte)2, (short)7, (short)-3).Start();
		Decor turned = GameManager.decors[0], moved = GameManager.decors[1];
		Assert.Equal("tile5", turned.sprite.spriteName);
		Assert.Equal(new Vector3(180, 180, 90).ToString(), turned.sprite.transform.localEulerAngles.ToString());
		Assert.Equal(new Vector3(-300, -200, 0).ToString(), turned.transform.localPosition.ToString());
		Assert.Equal("tile2", moved.sprite.spriteName);
		Assert.Equal(new Vector3(7, -3, -0.02f).ToString(), moved.sprite.transform.localPosition.ToString());
		Play.Hold(60, KeyCode.LeftArrow);
		Assert.Equal(new Vector3(-454.5f, -150.5f, -1).ToString(), Play.P1.transform.localPosition.ToString());
	}

	[Fact]
	public void AHurtTileKillsAndTheHydrantIsTheCheckpoint()
	{
		GameManager g = Level.Floor().R(2, 6, 9, Play.ALL).R(13, 10, 9, Play.ALL, (byte)1).Start();
		// X is held first; 25 frames right, the hydrant shows BorneOn and the water is full, and
		// the later death on the hurt tile returns the player to its x of -200.
		Play.Hold(200, KeyCode.X);
		Play.Hold(25, KeyCode.RightArrow);
		Assert.Equal("BorneOn", Play.Find<Borne>().sprite.spriteName);
		Assert.True(Play.P1.IsFullWater());
		Play.Hold(40, KeyCode.RightArrow);
		Host.Frames(70);
		Assert.Equal(2, g.life);
		Assert.Equal(-200, Play.P1.transform.localPosition.x);
	}

	[Fact]
	public void CoinsTanksHiddenObjectsAndVictimsArePickedUp()
	{
		Level level = Level.Floor().R(3, 5, 9, Play.ALL).R(3, 6, 9, Play.ALL).R(21, 8, 9, Play.ALL).R(17, 9, 9, Play.ALL, (short)77).R(11, 11, 9, Play.ALL);
		GameManager g = level.Start();
		Play.Hold(60, KeyCode.RightArrow);
		Assert.Equal(2, g.coins);
		Assert.Single(Play.All<Tank>());
		Assert.Null(Play.Find<ObjetCache>());
		Assert.True(VarsManager.Instance.getObjetCacheFound(77));
		Assert.Equal(1, g.victims);
		Play.Hold(60, KeyCode.X);
		Play.Hold(20, KeyCode.LeftArrow);
		Assert.Empty(Play.All<Tank>());
		Assert.True(Play.P1.IsFullWater());

		// Restarting leaves the hidden object out, as number 77 is stored as found.
		level.Start();
		Assert.Null(Play.Find<ObjetCache>());
	}

	[Fact]
	public void ATeleporterSendsThePlayerToItsCellAndNotStraightBack()
	{
		Level.Floor().R(14, 6, 9, Play.ALL, (short)20, (short)9).R(14, 20, 9, Play.ALL, (short)6, (short)9).Start();
		while (Play.P1.transform.localPosition.x < 0) Play.Hold(1, KeyCode.RightArrow);
		// The loop above steps one frame at a time, ending on the frame x reaches 0 or more, here
		// by landing on 500, the other pad's cell 20.
		Assert.Equal(500, Play.P1.transform.localPosition.x);
		// Sixty frames on the second pad must not send the player back to cell 6.
		Host.Frames(60);
		Assert.Equal(500, Play.P1.transform.localPosition.x);
	}

	[Fact]
	public void AHintShowsWhileThePlayerStandsOnItsTrigger()
	{
		GameManager g = Level.Floor().R(15, 5, 9, Play.ALL, (short)1, (short)0).Start();
		Play.Hold(15, KeyCode.RightArrow);
		Assert.True(g.mTalky.bubble.activeSelf);
		// Compared with TextManager's text for the key, which must differ from the key itself.
		Assert.Equal(TextManager.Get("talky_1"), g.mTalky.label.text);
		Assert.NotEqual("talky_1", g.mTalky.label.text);
		Play.Hold(30, KeyCode.RightArrow);
		Assert.False(g.mTalky.bubble.activeSelf);
	}

	[Fact]
	public void ASwitchStartsAndStopsItsPlatformWhichCarriesThePlayer()
	{
		// The player stands on a platform that goes 4 cells right when on; the switch locks for 1 s.
		GameManager g = Level.Floor(6).R(1, 6, 9, Play.ALL | TAG, (short)4, (short)0, (byte)1, (short)3, (byte)2)
			.R(20, 11, 8, Play.ALL | TAG, (short)3, (byte)2, 1000).Start();
		BlocSwitch sw = Play.Find<BlocSwitch>();
		UpDown platform = Play.Find<UpDown>();
		Host.Frames(30);
		float x = Play.P1.transform.localPosition.x;
		Play.Hold(10, KeyCode.X);
		Host.Frames(30);
		Assert.True(sw.IsON);
		Host.Frames(30);
		// The platform starts at -200 (cell 6); moving right past that, it carries the player more
		// than 40 units.
		Assert.True(platform.transform.localPosition.x > -200);
		Assert.True(Play.P1.transform.localPosition.x > x + 40);

		Play.Hold(10, KeyCode.X);
		Host.Frames(30);
		Assert.True(sw.IsOFF);
		Host.Frames(240);
		float end = platform.transform.localPosition.x;
		Host.Frames(60);
		Assert.Equal(end, platform.transform.localPosition.x);
	}

	[Fact]
	public void ABubblePopsAndABossFallsOnceAndTheBossShotsKill()
	{
		Level level = Level.Floor().R(18, 8, 9, Play.ALL | TAG, (short)501).R(19, 12, 9, Play.ALL | TAG, (short)502);
		GameManager g = level.Start();
		Play.Hold(90, KeyCode.X);
		Assert.Null(Play.Find<BubbleBlast>());
		Play.Hold(90, KeyCode.X);
		Host.Frames(60);
		Assert.Null(Play.Find<Boss1>());
		Assert.True(VarsManager.getSecret(501) && VarsManager.getSecret(502));
		level.Start();
		Assert.Null(Play.Find<BubbleBlast>());
		Assert.Null(Play.Find<Boss1>());

		// Without TAG and a number, the bubble still pops, but the boss is not remembered and
		// appears again.
		Level.Floor().R(7, 8, 9, Play.ALL).R(18, 8, 9, Play.ALL).Start();
		Play.Hold(150, KeyCode.X);
		Assert.Null(Play.Find<BubbleBlast>());
		Level.Floor().R(19, 12, 9, Play.ALL).Start();
		Assert.NotNull(Play.Find<Boss1>());

		g = Level.Floor().R(19, 10, 9, Play.ALL | TAG, (short)503).Start();
		Host.Frames(260);
		Assert.Equal(2, g.life);
	}

	[Fact]
	public void ThePetWaitsFollowsHopsOntoAshesAndJumpsToThePlayer()
	{
		Level.Floor().R(16, 6, 9, Play.ALL).R(7, 10, 9, Play.ALL).Start();
		Truc pet = Play.Find<Truc>();
		Host.Frames(60);
		// The pet waits at its record's -200, then goes to about 0, the second record's cell 10,
		// and jumps above -140.
		Assert.Equal(-200, pet.transform.localPosition.x, 0);
		Play.Hold(20, KeyCode.RightArrow);
		Play.Hold(20, KeyCode.X);
		Host.Frames(90);
		Assert.InRange(pet.transform.localPosition.x, -25, 25);
		float top = -200;
		for (int i = 0; i < 60; i++, Host.Frames(1)) top = Mathf.Max(top, pet.transform.localPosition.y);
		Assert.True(top > -140);

		// petSkin is shared, so finally puts it back; with skin 2 the pet must still end 20 to 54
		// units ahead of the player after the teleport to cell 40.
		VarsManager.Instance.petSkin = 2;
		try
		{
			Level.Floor().R(16, 6, 9, Play.ALL).R(14, 8, 9, Play.ALL, (short)40, (short)9).Start();
			Assert.Single(Play.All<Truc>());
			Play.Hold(40, KeyCode.RightArrow);
			Host.Frames(10);
			Assert.InRange(Play.Find<Truc>().transform.localPosition.x - Play.P1.transform.localPosition.x, 20, 54);
		}
		finally { VarsManager.Instance.petSkin = 0; }
	}

	[Fact]
	public void ReachingTheExitFinishesTheLevelOnceInAPuff()
	{
		GameManager g = Level.Floor().R(12, 6, 9, Play.ALL).Start();
		Play.Hold(40, KeyCode.RightArrow);
		Assert.Equal(GameManager.FINISHED, g.Status);
		// The exit hides the player's renderer and leaves a copy named Pouf(Clone), the name
		// Instantiate gives a copy.
		Assert.False(Play.P1.mAnim2.GetComponent<Renderer>().enabled);
		Assert.NotNull(GameObject.Find("Pouf(Clone)"));
	}
}
