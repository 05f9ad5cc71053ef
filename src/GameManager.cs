using UnityEngine;

/// <summary>
/// The play scene's manager: loads the level, holds the scene's widgets, prefabs and counters,
/// and hands out drops, projectiles, coins and tanks from pools.
/// </summary>
public class GameManager : MonoBehaviour {
	public const int NOT_STARTED = 0;
	public const int RUNNING = 1;
	public const int FINISHED = 2;
	public const int GAME_OVER = 3;

	public static GameManager instance;
	public static GameManager Instance {
		get { return instance; }
	}

	public static Camera mainCamera;
	/// <summary>
	/// Half the visible zone around the camera, in world units.
	/// </summary>
	public static float tailleZoneX;
	public static float tailleZoneY;

	public static Decor[] decors;
	public static ListOf<ISwitchable> switchables = new ListOf<ISwitchable>();
	public static ListOf<BlocSwitch> switches = new ListOf<BlocSwitch>();
	public static ListOf<UpDown> platforms = new ListOf<UpDown>();
	public static ListOf<BaseEntity> ennemies = new ListOf<BaseEntity>();
	/// <summary>
	/// The ennemies within the visible zone, gathered each frame.
	/// </summary>
	public static ListOf<BaseEntity> activeEnnemies = new ListOf<BaseEntity>();
	public static ListOf<Pompier> pompiers = new ListOf<Pompier>();

	private static ListOf<Goutte> gouttes = new ListOf<Goutte>();
	private static ListOf<Projectile> projectiles = new ListOf<Projectile>();
	private static ListOf<Coin> coinsPool = new ListOf<Coin>();
	private static ListOf<Tank> tanks = new ListOf<Tank>();

	public int Status = NOT_STARTED;

	public GameObject panelGame;
	public UIWidget uiLeft;
	public UIWidget uiRight;
	public UIWidget uiShoot;
	public UIWidget uiJump;
	public UIWidget uiPad;
	public UIWidget uiPadBackground;
	public UISprite waterBarre;
	public UILabel labelFPS;

	public UIAtlas AtlasFire;
	public UIAtlas atlasCommon;
	/// <summary>
	/// One atlas per world, from world 1.
	/// </summary>
	public UIAtlas[] atlasWorlds;
	public PhysicMaterial defaultMaterial;
	public int tailleBlocs = 50;
	public float ratioEnnemiSpeed = 1;

	public GameObject prefabDecor, prefabUpDown, prefabBorne, prefabPompier, prefabVictim, prefabExit, prefabPic;
	public GameObject prefabEnnemi2, prefabEnnemi3, prefabEnnemi4, prefabEnnemi5, prefabEnnemi6;
	public GameObject prefabTeleporter, prefabEventBloc, prefabTruc, prefabBackground, prefabHiddenObject;
	public GameObject prefabPoufAnim, prefabMagicPoufAnim, prefabTalky;

	public Pompier Player1;
	public GameObject mTruc;
	public Talky mTalky;

	public int life;
	public float litre;
	public int coins;
	public int victims;
	public int flameboyExtinguish;
	public int slimeExtinguish;
	public int bomberExtinguish;
	public int throwerExtinguish;
	public int spiderExtinguish;

	/// <summary>
	/// The virtual pad's origin and finger, as screen fractions; -1 while no finger is on it.
	/// </summary>
	public float padInitX = -1, padInitY = -1, padX = -1, padY = -1;
	/// <summary>
	/// The buttons' rest offsets, read from their anchors at Start.
	/// </summary>
	public float relPosBtnJumpX, relPosBtnShootX, relPosBtnShootY;

	public void Awake() {
		instance = this;
	}

	/// <summary>
	/// A level that can't be loaded starts nothing and goes back to the menus.
	/// </summary>
	public void Start() {
		mainCamera = GameObject.Find("Camera").GetComponent<Camera>();
		tailleZoneY = mainCamera.orthographicSize;
		tailleZoneX = mainCamera.orthographicSize * Screen.width / Screen.height;
		relPosBtnJumpX = uiJump.GetComponent<UIAnchor>().relativeOffset.x;
		relPosBtnShootX = uiShoot.GetComponent<UIAnchor>().relativeOffset.x;
		relPosBtnShootY = uiShoot.GetComponent<UIAnchor>().relativeOffset.y;
		FPSManager.Start();
		mTalky = LevelLoader.add_Talky();
		if (!LevelLoader.Initialize(VarsManager.Instance.worldToLoad, VarsManager.Instance.levelToLoad)) {
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("SceneMenus");
			return;
		}
		int pet = VarsManager.Instance.getPetSkin();
		if (pet > 0) {
			Truc t = LevelLoader.CreateObject<Truc>("Truc", Player1.transform.localPosition + new Vector3(-50, 0, 0), prefabTruc);
			t.setTruc(pet, true);
		}
		Transform c = mainCamera.transform;
		c.position = new Vector3(Player1.transform.position.x, Player1.transform.position.y, c.position.z);
		life = 3;
		Status = RUNNING;
	}

	public void Update() {
		activeEnnemies.Clear();
		Vector3 c = mainCamera.transform.position;
		for (int i = 0; i < ennemies.Count; i++) {
			BaseEntity e = ennemies[i];
			if (e != null && Mathf.Abs(e.transform.position.x - c.x) <= tailleZoneX && Mathf.Abs(e.transform.position.y - c.y) <= tailleZoneY) {
				activeEnnemies.Add(e);
			}
		}
		// The pad is drawn where the finger is, while one is on it.
		if (padInitX != -1) {
			uiPadBackground.GetComponent<UIAnchor>().relativeOffset = new Vector2(padInitX, padInitY);
			uiPad.GetComponent<UIAnchor>().relativeOffset = new Vector2(padX, padY);
		}
		FPSManager.Update();
	}

	/// <summary>
	/// Takes a life; with lives left every fireman goes back to its hydrant, else the game is over.
	/// </summary>
	public void restart() {
		life--;
		if (life > 0) {
			for (int i = 0; i < pompiers.Count; i++) pompiers[i].returnToBorne();
		} else {
			Status = GAME_OVER;
		}
	}

	public void finishLevel() {
		if (Status != RUNNING) return;
		Status = FINISHED;
		Player1.finish();
	}

	public static void AddEnnemie(BaseEntity e) {
		ennemies.Add(e);
	}

	public static void GiveBonus(Vector3 worldPosition, int nbCoins) {
		GiveBonus(worldPosition, nbCoins, true);
	}

	/// <summary>
	/// Throws that many coins up from the position, and a tank when asked and Player1's tank isn't full.
	/// </summary>
	public static void GiveBonus(Vector3 worldPosition, int nbCoins, bool tank) {
		Transform p = Instance.panelGame.transform;
		float x = (worldPosition.x - p.position.x) / p.lossyScale.x;
		float y = (worldPosition.y - p.position.y) / p.lossyScale.y;
		for (int i = 0; i < nbCoins; i++) {
			newCoin(x, y, Random.Range(-0.6f, 0.6f), Random.Range(1.5f, 2.5f), 1);
		}
		if (tank && !Instance.Player1.IsFullWater()) {
			newTank(x, y, 0, 2, 1);
		}
	}

	public static UIAtlas getAtlas(int id) {
		if (id <= 0) return Instance.atlasCommon;
		return Instance.atlasWorlds[id - 1];
	}

	/// <summary>
	/// A Deleted object of the pool, or a new one built in code, put back in play at x, y under panelGame.
	/// </summary>
	private static T spawn<T>(ListOf<T> pool, float x, float y) where T : BaseSpawnable {
		T o = null;
		for (int i = pool.Count - 1; i >= 0; i--) {
			if (pool[i] == null) pool.Remove(i);
			else if (pool[i].Deleted) o = pool[i];
		}
		if (o == null) {
			o = LevelLoader.CreateObject<T>(typeof(T).Name, new Vector3(x, y, 0));
			pool.Add(o);
		}
		o.Deleted = false;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	public static Goutte newGoutte(float x, float y, float vx, float vy, float scale) {
		Goutte g = spawn(gouttes, x, y);
		g.setGoutte(vx, vy, scale);
		return g;
	}

	public static Projectile newProjectile(float x, float y, float angle, float force) {
		Projectile p = spawn(projectiles, x, y);
		if (p.GetComponent<BoxCollider>() == null) {
			BoxCollider box = p.gameObject.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// Deep in z, since the projectile flies at z -500, in front of the walls.
			box.size = new Vector3(10, 10, 1200);
		}
		p.setProjectile(new Vector3(x, y, 0), angle, force);
		return p;
	}

	public static Coin newCoin(float x, float y, float vx, float vy, int value) {
		Coin c = spawn(coinsPool, x, y);
		c.setPickup(vx, vy, value, "coin");
		return c;
	}

	public static Tank newTank(float x, float y, float vx, float vy, int value) {
		Tank t = spawn(tanks, x, y);
		t.setPickup(vx, vy, value, "tank");
		return t;
	}
}
