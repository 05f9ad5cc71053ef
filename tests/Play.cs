using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start in example/ joins it, on levels that the tests write.
/// </summary>
public static class Play
{
	public const int ALL = 112;

	/// <summary>
	/// Starts the play scene on world w, level l, and runs the frames that load it.
	/// </summary>
	public static GameManager Start(int w, int l, bool twoPlayer = false, bool arrows = false)
	{
		UnityEngine.Random.InitState(7);
		VarsManager.GameMode = 1;
		Host.Start(w, l, twoPlayer, arrows, false);
		Host.Frames(3);
		return GameManager.Instance;
	}

	public static Pompier P1 { get { return GameManager.Instance.Player1; } }

	public static T Find<T>() where T : Component
	{
		GameObject panel = GameObject.Find("PanelGame");
		for (int i = 0; i < panel.transform.childCount; i++)
		{
			T t = panel.transform.GetChild(i).GetComponent<T>();
			if (t != null) return t;
		}
		return null;
	}

	/// <summary>
	/// The objects under PanelGame that hold a T: the active ones, or all.
	/// </summary>
	public static List<T> All<T>(bool all = false) where T : Component
	{
		List<T> l = new List<T>();
		GameObject panel = GameObject.Find("PanelGame");
		for (int i = 0; i < panel.transform.childCount; i++)
		{
			T t = panel.transform.GetChild(i).GetComponent<T>();
			if (t != null && (all || t.gameObject.activeSelf)) l.Add(t);
		}
		return l;
	}

	public static void Hold(int frames, params KeyCode[] keys)
	{
		foreach (KeyCode k in keys) Input.keys.Add(k);
		Host.Frames(frames);
		Input.keys.Clear();
	}

	public static float Water()
	{
		return (float)typeof(Pompier).GetField("reserveWater", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(P1);
	}
}

/// <summary>
/// Writes a level file: records of (short), (byte) and int fields, then boxes.
/// </summary>
public class Level
{
	private List<byte> recs = new List<byte>();
	private List<byte> boxes = new List<byte>();
	private int nRecs, nBoxes;

	static void Put(List<byte> l, object v)
	{
		if (v is short) { l.Add((byte)((short)v >> 8)); l.Add((byte)(short)v); }
		else if (v is byte) l.Add((byte)v);
		else { int i = (int)v; l.Add((byte)(i >> 24)); l.Add((byte)(i >> 16)); l.Add((byte)(i >> 8)); l.Add((byte)i); }
	}

	public Level R(int type, int col, int row, int flags, params object[] fields)
	{
		nRecs++;
		recs.Add((byte)type);
		Put(recs, (short)col);
		Put(recs, (short)row);
		Put(recs, (byte)flags);
		foreach (object f in fields) Put(recs, f);
		return this;
	}

	public Level Box(int sc, int sr, int ec, int er)
	{
		nBoxes++;
		foreach (int v in new int[] { sc, sr, ec, er }) Put(boxes, (short)v);
		return this;
	}

	/// <summary>
	/// A floor on row 10 from column 0 to 60, walls at both ends, and the fireman at col, row 9.
	/// </summary>
	public static Level Floor(int col = 3)
	{
		return new Level().Box(0, 10, 60, 11).Box(0, 0, 1, 10).Box(59, 0, 60, 10).R(6, col, 9, Play.ALL);
	}

	public byte[] Bytes()
	{
		List<byte> o = new List<byte>();
		Put(o, nRecs);
		o.AddRange(recs);
		Put(o, nBoxes);
		o.AddRange(boxes);
		return o.ToArray();
	}

	public GameManager Start(bool twoPlayer = false, bool arrows = false)
	{
		string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Levels");
		File.WriteAllBytes(Path.Combine(dir, "level_3_99.bytes"), Bytes());
		return Play.Start(3, 99, twoPlayer, arrows);
	}
}
