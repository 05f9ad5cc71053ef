using System.Collections.Generic;

/// <summary>
/// What the menus choose and the game remembers, in memory for the program's run.
/// </summary>
public class VarsManager {
	private static VarsManager instance;

	public static VarsManager Instance {
		get {
			if (instance == null) instance = new VarsManager();
			return instance;
		}
	}

	/// <summary>
	/// 1, 2 or 4: the bit that a level record's mode mask must hold.
	/// </summary>
	public static int GameMode = 1;

	/// <summary>
	/// Tags of the beaten bosses and popped bubbles, which are not placed again.
	/// </summary>
	private static HashSet<int> secrets = new HashSet<int>();

	public int worldToLoad = 1;
	public int levelToLoad = 1;
	public bool twoPlayer;
	public bool useArrows;
	public bool loadGame;
	public bool loadMenu;
	public bool masterOfTheKeys;

	/// <summary>
	/// The step bought in the shop for each object, 0 to 3; nothing bought reads 0.
	/// </summary>
	public Dictionary<string, int> shopSteps = new Dictionary<string, int>();
	public int skinHead;
	public int skinJacket;
	/// <summary>
	/// 0: no pet of one's own; else the skin of one's pet, from 1.
	/// </summary>
	public int petSkin;
	private HashSet<int> objetsCaches = new HashSet<int>();

	public static bool getSecret(int tag) {
		return secrets.Contains(tag);
	}

	/// <summary>
	/// Tag 0 is an untagged object, which is not remembered.
	/// </summary>
	public static void setSecret(int tag) {
		if (tag != 0) secrets.Add(tag);
	}

	public int getObjetShopStep(string name) {
		int step;
		return shopSteps.TryGetValue(name, out step) ? step : 0;
	}

	public int getSkinHead() { return skinHead; }
	public int getSkinJacket() { return skinJacket; }
	public int getPetSkin() { return petSkin; }

	public bool getObjetCacheFound(int id) {
		return objetsCaches.Contains(id);
	}

	public void setObjetCacheFound(int id) {
		objetsCaches.Add(id);
	}

	public void commonPompierSkinUpdater(SkeletonAnimation anim, int head, int jacket) {
		anim.skeleton.SetAttachment("head", "head_" + head);
		anim.skeleton.SetAttachment("jacket", "jacket_" + jacket);
	}
}
