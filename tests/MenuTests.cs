/*
 * Checks the loading and menu scenes through Host's state strings: the loading hand-off, the
 * logo-click cheat, fonts per language, click routing, key navigation, list dragging and ads. Each
 * test starts from Menus, because the selection and game mode are static and carry over between
 * tests.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A null device clears ANDROID_DEVICE, so a googletv run does not leak into the next test; the
	/// last Host.Start flag is true here, where Play.Start passes false.
	/// </summary>
	static void Menus(string device = null)
	{
		Environment.SetEnvironmentVariable("ANDROID_DEVICE", device);
		UICamera.selectedObject = null;
		VarsManager.GameMode = 1;
		Host.Start(0, 0, false, false, true);
		Host.Frames(2);
	}

	[Fact]
	public void TheLoadingScreenSpinsItsCasqueAndLoadsTheChosenScene()
	{
		VarsManager.Instance.loadGame = VarsManager.Instance.loadMenu = false;
		Engine.LoadScene("SceneLoading");
		Host.Frames(30);
		Assert.Equal("SceneLoading | casque -90", Host.State());
		Menus();
		Assert.Equal("SceneMenus", Engine.SceneName);
		Play.Start(1, 1);
		Assert.Equal("ScenePlay3", Engine.SceneName);
	}

	[Fact]
	public void EightClicksThenFiveSecondsCycleTheModeAndTwelveGiveTheKeys()
	{
		Menus();
		VarsManager.Instance.masterOfTheKeys = false;
		// Seven clicks and a 310-frame wait leave mode 1, but the eighth click after that wait
		// still switches to mode 2, so the count is kept across the pause.
		for (int i = 0; i < 7; i++) Host.Run("click Logo");
		Host.Frames(310);
		Assert.Equal(1, VarsManager.GameMode);
		Host.Run("click Logo");
		Host.Frames(310);
		Assert.Contains("mode 2 | keys False | banner LevelSelector_02_Post-it0 \"Yeah Baby !\" | logo GameMode2", Host.State());
		// Three more clicks keep mode 2 but turn masterOfTheKeys on and change the banner text;
		// 200 further frames hide the banner.
		for (int i = 0; i < 3; i++) Host.Run("click Logo");
		Host.Frames(310);
		Assert.Contains("mode 2 | keys True | banner LevelSelector_02_Post-it0 \"Easy Baby !\"", Host.State());
		Host.Frames(200);
		Assert.Contains("banner hidden", Host.State());
	}

	[Fact]
	public void TheReferenceFontsTakeTheSetOfTheLanguage()
	{
		CultureInfo before = CultureInfo.CurrentUICulture;
		// The UI culture is process-wide, so the finally block restores it for later tests.
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
			Menus();
			Assert.Contains("fonts Main_ja Title_ja", Host.State());
			CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
			Menus();
			Assert.Contains("fonts Main_default Title_default", Host.State());
		}
		finally { CultureInfo.CurrentUICulture = before; }
	}

	/// <summary>
	/// Records the button that reported the click, so the test can check the receiver got the
	/// button it was wired to.
	/// </summary>
	class Receiver : UIButtonClickReceiver
	{
		public UIButtonClick sender;
		public override void OnButtonClick(UIButtonClick s) { sender = s; }
	}

	[Fact]
	public void AButtonClickPlaysTheSelectSoundAndReachesItsReceiver()
	{
		Menus();
		UIButtonClick play = GameObject.Find("Play").GetComponent<UIButtonClick>();
		Receiver r = play.gameObject.AddComponent<Receiver>();
		play.ClickReceiver = r;
		Host.Run("click Play");
		Assert.True(Sounds.snd_ui_select.isPlaying);
		Assert.Same(play, r.sender);
	}

	[Fact]
	public void OnATvTheKeysMoveTheSelectionElsewhereNothing()
	{
		Menus("googletv");
		Assert.Contains("selected Options", Host.Run("key RightArrow"));
		Assert.Contains("selected Play", Host.Run("key LeftArrow"));
		// On googletv, Tab moves the selection like RightArrow.
		Assert.Contains("selected Options", Host.Run("key Tab"));
		UIButtonKeysExt options = GameObject.Find("Options").GetComponent<UIButtonKeysExt>();
		// Options gets Play as its up target, then Play is deactivated: left and up both keep
		// Options selected, so an inactive target is not moved to.
		options.selectOnUp = options.selectOnUpBackup = GameObject.Find("Play").GetComponent<UIButtonKeysExt>();
		GameObject.Find("Play").SetActive(false);
		Assert.Contains("selected Options", Host.Run("key LeftArrow"));
		Assert.Contains("selected Options", Host.Run("key UpArrow"));

		Menus();
		Assert.Null(GameObject.Find("Play").GetComponent<UIButtonKeysExt>());
		Assert.Contains("selected none", Host.Run("key RightArrow"));
		Environment.SetEnvironmentVariable("ANDROID_DEVICE", null);
	}

	[Fact]
	public void DraggingTheListMovesItWithinItsBounds()
	{
		Menus();
		// Drags add up across calls: 100 pixels down gives 350, a further 1000 passes the upper
		// bound and stops at 870, a drag at x 100 leaves it there, and 1000 back up stops at 250.
		Assert.Contains("list y 350", Host.Run("drag 640,300 640,400"));
		Assert.Contains("list y 870", Host.Run("drag 640,300 640,1300"));
		Assert.Contains("list y 870", Host.Run("drag 100,300 100,100"));
		Assert.Contains("list y 250", Host.Run("drag 640,400 640,-600"));
	}

	[Fact]
	public void ARewardedAdFinishesButNotOnGoogleTv()
	{
		Menus("googletv");
		Assert.StartsWith("ad shown: False, result: none", Host.Run("ad"));
		Menus();
		Assert.StartsWith("ad shown: True, result: Finished", Host.Run("ad"));
	}
}
