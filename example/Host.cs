/*
 * Sets the menu choices, registers the scenes and opens the loading scene, then turns each typed
 * line into engine frames or UI events and reports a one-line summary of the scene. Start only
 * writes VarsManager flags and loads "SceneLoading". Run reads its first word: a number advances
 * that many frames with the listed keys and touches held. The words play, click, key, drag, ad and
 * list each run their own action. Every Run result ends with State(), whose fields depend on which
 * scene is loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Runs the typed commands against the engine stand-in and describes what a person would see.
/// </summary>
public static class Host
{
	/// <summary>
	/// Every frame advances by a fixed sixtieth of a second, so the command "60" plays one second
	/// of game time.
	/// </summary>
	public const float STEP = 1f / 60f;

	/// <summary>
	/// Sets what the menus would have set, registers the scenes and builds the loading scene.
	/// </summary>
	public static void Start(int world, int level, bool twoPlayer, bool arrows, bool menus)
	{
		VarsManager v = VarsManager.Instance;
		v.worldToLoad = world;
		v.levelToLoad = level;
		v.twoPlayer = twoPlayer;
		v.useArrows = arrows;
		// Exactly one of loadGame and loadMenu is true.
		v.loadGame = !menus;
		v.loadMenu = menus;
		// Registration comes before the first load, so "SceneLoading" already has a builder when
		// it is asked for.
		Scenes.Register();
		Engine.LoadScene("SceneLoading");
	}

	/// <summary>
	/// Runs one command and returns what it printed, ending with the state line.
	/// </summary>
	public static string Run(string line)
	{
		// Empty entries are dropped, so "  60   Space " gives ["60", "Space"], and a blank line
		// only reports the state.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		StringBuilder o = new StringBuilder();
		if (w.Length == 0) return State();
		int n;
		if (int.TryParse(w[0], out n))
		{
			for (int i = 1; i < w.Length; i++)
			{
				if (w[i].StartsWith("touch:"))
				{
					Touch t = new Touch();
					float[] xy = Pair(w[i].Substring(6));
					// Touch coordinates are screen fractions: on an 800 x 600 screen,
					// touch:0.5,0.25 lands at (400, 150).
					t.position = new Vector2(xy[0] * Screen.width, xy[1] * Screen.height);
					t.phase = TouchPhase.Stationary;
					Input.touches.Add(t);
				}
				else Input.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[i]));
			}
			// The keys and touches stay held for all n frames and are cleared afterwards, so the
			// next command starts with nothing pressed.
			Frames(n);
			Input.keys.Clear();
			Input.touches.Clear();
		}
		else if (w[0] == "play") Start(int.Parse(w[1]), int.Parse(w[2]), VarsManager.Instance.twoPlayer, VarsManager.Instance.useArrows, false);
		else if (w[0] == "click") GameObject.Find(w[1]).SendMessage("OnClick");
		else if (w[0] == "key") UICamera.Notify(UICamera.selectedObject, "OnKey", Enum.Parse(typeof(KeyCode), w[1]));
		else if (w[0] == "drag")
		{
			// Unlike touches, drag points are raw mouse coordinates. The drag takes three frames:
			// press at a, move to b, then release.
			float[] a = Pair(w[1]), b = Pair(w[2]);
			Input.mouseDown = true;
			Input.mousePosition = new Vector3(a[0], a[1], 0);
			Frames(1);
			Input.mousePosition = new Vector3(b[0], b[1], 0);
			Frames(1);
			Input.mouseDown = false;
			Frames(1);
		}
		else if (w[0] == "ad")
		{
			string result = "none";
			UnityAdsHelper.OnAdFinished = () => result = "Finished";
			UnityAdsHelper.OnAdSkipped = () => result = "Skipped";
			UnityAdsHelper.OnAdFailed = () => result = "Failed";
			UnityAdsHelper.Initialize();
			// Show() is evaluated before result is read, so the text names only a callback that
			// fired before Show returned; otherwise it stays "none".
			o.AppendLine("ad shown: " + UnityAdsHelper.Show() + ", result: " + result);
		}
		else if (w[0] == "list")
		{
			GameObject panel = GameObject.Find("PanelGame");
			for (int i = 0; panel != null && i < panel.transform.childCount; i++)
			{
				GameObject go = panel.transform.GetChild(i).gameObject;
				// Because && binds tighter than ||, Decor tiles are skipped unless they also carry
				// UpDown, so moving platforms still appear in the list.
				if (!go.activeSelf || go.name == "Wall" || go.GetComponent<Decor>() != null && go.GetComponent<UpDown>() == null) continue;
				o.AppendLine("  " + go.name + " " + go.transform.localPosition);
			}
		}
		else o.AppendLine("unknown command: " + w[0]);
		return o.ToString() + State();
	}

	static float[] Pair(string s)
	{
		string[] p = s.Split(',');
		// The invariant culture makes "0.5,0.25" parse with '.' as the decimal point under any
		// locale.
		return new float[] { float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture) };
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame(STEP);
	}

	/// <summary>
	/// The indexes match GameManager's status constants, 0 to 3.
	/// </summary>
	static readonly string[] STATUS = { "not started", "RUNNING", "level finished", "game over" };

	/// <summary>
	/// One line: the scene, then what is on screen.
	/// </summary>
	public static string State()
	{
		string s = Engine.SceneName;
		if (s == "ScenePlay3" && GameManager.Instance != null)
		{
			GameManager g = GameManager.Instance;
			s += " | " + STATUS[g.Status] + " | life " + g.life + " | coins " + g.coins + " | litre " + g.litre.ToString("0.0", CultureInfo.InvariantCulture)
				+ " | water " + g.waterBarre.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + " | fps " + g.labelFPS.text;
			for (int i = 0; i < GameManager.pompiers.Count; i++)
				if (GameManager.pompiers[i] != null) s += " | p" + (i + 1) + " " + GameManager.pompiers[i].transform.localPosition;
			int left = 0;
			for (int i = 0; i < GameManager.ennemies.Count; i++)
			{
				BaseEntity e = GameManager.ennemies[i];
				// Fires whose life has reached 0 are ashes that stay in the list, so they are not
				// counted as enemies left.
				if (e != null && !(e is Ennemi1 && ((Ennemi1)e).life <= 0)) left++;
			}
			s += " | enemies " + left + " | out " + g.flameboyExtinguish + "/" + g.slimeExtinguish + "/" + g.bomberExtinguish + "/" + g.throwerExtinguish + "/" + g.spiderExtinguish
				+ " | victims " + g.victims;
			if (g.mTalky != null && g.mTalky.bubble.activeSelf) s += " | talky \"" + g.mTalky.label.text + "\"";
			// The pad is reported only while a finger holds it, which is when padInitX is not -1.
			if (g.padInitX != -1) s += " | pad " + g.uiPad.GetComponent<UIAnchor>().relativeOffset + " on " + g.uiPadBackground.GetComponent<UIAnchor>().relativeOffset;
		}
		else if (s == "SceneMenus" && MenusManager.Instance != null)
		{
			MenusManager m = MenusManager.Instance;
			s += " | mode " + VarsManager.GameMode + " | keys " + VarsManager.Instance.masterOfTheKeys
				+ " | banner " + (m.bando.gameObject.activeSelf ? m.bando.spriteName + " \"" + m.bandoLabel.text + "\"" : "hidden")
				+ " | logo " + m.logoGameMode.spriteName + " | selected " + (UICamera.selectedObject != null ? UICamera.selectedObject.name : "none");
			ManagerFont f = GameObject.Find("ManagerFont").GetComponent<ManagerFont>();
			s += " | fonts";
			// Prints one entry per reference font: the replacement's name, or "-" when there is
			// none.
			foreach (UIFont u in f.listFontRef) s += " " + (u.replacement != null ? u.replacement.name : "-");
			s += " | list y " + GameObject.Find("Grid").transform.localPosition.y;
		}
		else if (s == "SceneLoading")
		{
			// The helmet's z rotation is printed in whole degrees.
			s += " | casque " + GameObject.Find("casque").transform.localEulerAngles.z.ToString("0", CultureInfo.InvariantCulture);
		}
		return s;
	}
}
