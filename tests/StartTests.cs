/*
 * Checks two-player control and touch input on floor levels written by Level: which keys drive
 * which fireman, where the camera sits, and how the touch zones and the pad, jump and shoot
 * buttons respond.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	static float X(int i) { return GameManager.pompiers[i].transform.localPosition.x; }

	[Fact]
	public void ASecondFiremanPlaysOnItsOwnKeysAndTheCameraFollowsPlayerOne()
	{
		Level.Floor().Start(twoPlayer: true);
		Assert.Equal(2, GameManager.pompiers.Count);
		// D moves only the second fireman, so the first stays at -350 while the second reaches
		// -150; A then lifts the second off the floor.
		Host.Run("30 D");
		Assert.Equal(-350, X(0));
		Assert.Equal(-150, X(1), 0);
		Host.Run("10 A");
		Assert.True(GameManager.pompiers[1].transform.localPosition.y > -100);
		Host.Run("60 RightArrow");
		Host.Run("60");
		Assert.Equal(Play.P1.transform.position.x + 0.45f, GameManager.mainCamera.transform.position.x, 1);

		// This level adds two more records, and E then D leave the second fireman with a full
		// tank.
		Level.Floor(5).R(2, 12, 9, Play.ALL).R(13, 3, 9, Play.ALL, (byte)1).Start(twoPlayer: true);
		Host.Run("120 E");
		Host.Run("50 D");
		Assert.True(GameManager.pompiers[1].IsFullWater());
		Host.Run("30 D");
		Host.Run("25 LeftArrow");
		Host.Run("70");
		Assert.Equal(100, X(1));
	}

	[Fact]
	public void TouchZonesMoveJumpAndShootAndTheButtonsFollowTheFinger()
	{
		GameManager g = Level.Floor(8).Start(arrows: true);
		Host.Run("30 touch:0.1,0.2");
		Assert.Equal(-300, X(0), 0);
		Host.Run("30 touch:0.2,0.2");
		Assert.Equal(-100, X(0), 0);

		g = Level.Floor(8).Start();
		Host.Run("1 touch:0.3,0.5");
		Host.Run("30 touch:0.2,0.6");
		Assert.Equal(-300, X(0), 0);
		// The first touch at 0.3,0.5 places the pad background; dragging to 0.2,0.6 moves the knob
		// only to 0.26,0.5, 0.04 left of the background and level with it.
		Vector2 pad = g.uiPad.GetComponent<UIAnchor>().relativeOffset, back = g.uiPadBackground.GetComponent<UIAnchor>().relativeOffset;
		Assert.Equal(new float[] { 0.26f, 0.5f, 0.3f, 0.5f }, new float[] { pad.x, pad.y, back.x, back.y }, (a, b) => Mathf.Abs(a - b) < 0.001f);
		Host.Run("1 touch:0.9,0.5");
		Assert.True(Play.P1.GetComponent<Rigidbody>().velocity.y > 2);
		Assert.Equal(0.912f, g.uiJump.GetComponent<UIAnchor>().relativeOffset.x, 3);
		Host.Run("60");
		Host.Run("10 touch:0.7,0.25");
		Assert.NotEmpty(Play.All<Goutte>());
		Assert.Equal(0.55f, Play.P1.shotDir.y, 2);
		Vector2 shoot = g.uiShoot.GetComponent<UIAnchor>().relativeOffset;
		Assert.Equal(0.7f, shoot.x, 2);
		Assert.Equal(0.25f, shoot.y, 2);
		// Once the finger lifts, the shoot button does not stay where it was touched: 30 idle
		// frames move it.
		Host.Run("30");
		shoot = g.uiShoot.GetComponent<UIAnchor>().relativeOffset;
		Assert.Equal(0.72f, shoot.x, 2);
		Assert.Equal(0.15f, shoot.y, 2);
	}
}
