/*
 * Builds the loading, menus and play scenes in code and registers each builder under its scene
 * name. Each builder creates the objects and sets the references that the managers and Host later
 * look up by name, such as "Camera", "PanelGame", "Grid", "ManagerFont" and "casque". The play
 * scene also builds atlases of placeholder sprites and prefab templates. GameManager clones these
 * templates while it loads a level. Small helpers create a positioned child, a sized widget, a
 * button, a tile or a physics body.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part: builds the loading, menus and play scenes in code, with blank art, as the
/// scene and prefab files would.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Register("SceneLoading", BuildLoading);
		Engine.Register("SceneMenus", BuildMenus);
		Engine.Register("ScenePlay3", BuildPlay);
	}

	static GameObject Obj(string name, Transform parent, Vector3 pos)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = pos;
		return go;
	}

	/// <summary>
	/// A widget's size goes into localScale, so w and h are its pixel size. Labels use 1 x 1 and
	/// take their size from their parents.
	/// </summary>
	static T Widget<T>(string name, Transform parent, Vector3 pos, float w, float h) where T : UIWidget
	{
		GameObject go = Obj(name, parent, pos);
		go.transform.localScale = new Vector3(w, h, 1);
		return go.AddComponent<T>();
	}

	public static void BuildLoading()
	{
		LoadManager lm = new GameObject("Loading").AddComponent<LoadManager>();
		// Host finds this child by the name "casque" to read its rotation.
		lm.casque = Obj("casque", lm.transform, Vector3.zero).transform;
	}

	static Camera MakeCamera()
	{
		// GameManager.Start finds the camera by the name "Camera".
		GameObject cam = Obj("Camera", null, new Vector3(0, 0, -10));
		return cam.AddComponent<Camera>();
	}

	public static void BuildMenus()
	{
		MakeCamera();
		// One UI unit is one screen pixel.
		Transform ui = Obj("UI", null, Vector3.zero).transform;
		// On a 600-pixel-high screen the scale is 1/300, so the screen's 600 units span 2 world
		// units.
		ui.localScale = Vector3.one * (2f / Screen.height);

		MenusManager mm = Obj("MenusManager", ui, Vector3.zero).AddComponent<MenusManager>();
		mm.bando = Widget<UISprite>("Bando", ui, new Vector3(0, 200, 0), 600, 120);
		mm.bandoLabel = Widget<UILabel>("BandoLabel", mm.bando.transform, Vector3.zero, 1, 1);
		mm.logoGameMode = Widget<UISprite>("GameModeLogo", ui, new Vector3(500, 300, 0), 100, 100);

		Widget<UISprite>("Logo", ui, new Vector3(0, 300, 0), 300, 100).gameObject.AddComponent<LogoFireman>();

		ManagerFont mf = Obj("ManagerFont", ui, Vector3.zero).AddComponent<ManagerFont>();
		// Each FontReplace below lists one font per reference font, in the same order: Main, then
		// Title.
		mf.listFontRef = new List<UIFont> { Font("Main"), Font("Title") };
		FontReplace ja = new FontReplace();
		ja.lng = "ja";
		ja.listFont = new List<UIFont> { Font("Main_ja"), Font("Title_ja") };
		FontReplace def = new FontReplace();
		def.lng = "default";
		def.listFont = new List<UIFont> { Font("Main_default"), Font("Title_default") };
		mf.listFontReplacement = new List<FontReplace> { ja, def };

		UIButtonKeysExt play = Button("Play", ui, new Vector3(-200, 0, 0));
		UIButtonKeysExt options = Button("Options", ui, new Vector3(200, 0, 0));
		// Play starts selected. Right from Play moves to Options and left from Options moves back,
		// which the key command uses on the selected object.
		play.startsSelected = true;
		play.selectOnRight = options;
		options.selectOnLeft = play;

		GameObject list = Obj("List", ui, new Vector3(0, -100, 0));
		// The 400 x 500 box under the list catches drags. The grid starts at y 250, the box's top
		// edge.
		list.AddComponent<BoxCollider>().size = new Vector3(400, 500, 10);
		UIPanelScroller scroller = list.AddComponent<UIPanelScroller>();
		scroller.child = Obj("Grid", list.transform, new Vector3(0, 250, 0));
		// Eight 140-high rows sit at y 0, -140 and so on down to -980, which is taller than the
		// 500-high box, so the grid has room to scroll.
		for (int i = 0; i < 8; i++) Widget<UISprite>("Row" + i, scroller.child.transform, new Vector3(0, -140 * i, 0), 400, 140);
	}

	static UIFont Font(string name)
	{
		UIFont f = new UIFont();
		f.name = name;
		return f;
	}

	static UIButtonKeysExt Button(string name, Transform parent, Vector3 pos)
	{
		UISprite s = Widget<UISprite>(name, parent, pos, 200, 60);
		s.gameObject.AddComponent<BoxCollider>();
		s.gameObject.AddComponent<UIButtonClick>();
		return s.gameObject.AddComponent<UIButtonKeysExt>();
	}

	static UIAtlas Atlas(params string[] sprites)
	{
		UIAtlas a = new UIAtlas();
		a.texture = new Texture2D(512, 512);
		a.spriteMaterial = new Material();
		for (int i = 0; i < sprites.Length; i++)
		{
			UIAtlas.Sprite s = new UIAtlas.Sprite();
			s.name = sprites[i];
			// Sprites fill eight 64-wide columns, with rows 96 apart wrapped within the 512
			// texture. Index 9 gives (64, 96), and index 48 gives x 0 and y 576 % 512 = 64.
			s.inner = new Rect(i % 8 * 64, i / 8 * 96 % 512, 60, 90);
			a.spriteList.Add(s);
		}
		return a;
	}


	public static void BuildPlay()
	{
		MakeCamera();
		GameObject panel = Obj("PanelGame", null, Vector3.zero);
		// At 0.0025, a 50-unit tile spans 0.125 world units. GiveBonus divides by this lossy scale
		// to turn world positions back into panel units.
		panel.transform.localScale = Vector3.one * 0.0025f;
		Transform ui = Obj("UI", null, Vector3.zero).transform;

		SpineData sd = Obj("SpineData", null, Vector3.zero).AddComponent<SpineData>();
		sd.dataFireman = new SkeletonDataAsset();
		sd.dataEnnemi1 = new SkeletonDataAsset();
		sd.dataEnnemi2 = new SkeletonDataAsset();
		sd.dataEnnemi3 = new SkeletonDataAsset();
		sd.dataEnnemi5 = new SkeletonDataAsset();
		sd.dataEnnemi6 = new SkeletonDataAsset();
		sd.dataProjectile = new SkeletonDataAsset();
		sd.dataPets = new SkeletonDataAsset[] { new SkeletonDataAsset(), new SkeletonDataAsset(), new SkeletonDataAsset() };

		GameManager gm = Obj("GameManager", null, Vector3.zero).AddComponent<GameManager>();
		gm.panelGame = panel;
		gm.uiLeft = Widget<UISprite>("Left", ui, Vector3.zero, 100, 100);
		gm.uiRight = Widget<UISprite>("Right", ui, Vector3.zero, 100, 100);
		gm.uiShoot = Widget<UISprite>("Shoot", ui, Vector3.zero, 100, 100);
		// GameManager.Start reads the Shoot and Jump anchor offsets as the buttons' rest
		// positions, so these anchors must exist before it runs.
		gm.uiShoot.gameObject.AddComponent<UIAnchor>().relativeOffset = new Vector2(0.72f, 0.15f);
		gm.uiJump = Widget<UISprite>("Jump", ui, Vector3.zero, 100, 100);
		gm.uiJump.gameObject.AddComponent<UIAnchor>().relativeOffset = new Vector2(0.92f, 0.15f);
		gm.uiPad = Widget<UISprite>("Pad", ui, Vector3.zero, 60, 60);
		gm.uiPadBackground = Widget<UISprite>("PadBackground", ui, Vector3.zero, 120, 120);
		// The pad anchors are needed because GameManager.Update and Host.State read them once a
		// finger is on the pad.
		gm.uiPad.gameObject.AddComponent<UIAnchor>();
		gm.uiPadBackground.gameObject.AddComponent<UIAnchor>();
		gm.waterBarre = Widget<UISprite>("WaterBar", ui, Vector3.zero, 200, 20);
		gm.labelFPS = Widget<UILabel>("FPS", ui, Vector3.zero, 1, 1);

		List<string> tiles = new List<string>();
		// Each world atlas holds 64 tiles, so Decor.SetData can use tile ids 0 to 63 in worlds 1
		// to 3.
		for (int i = 1; i <= 64; i++) tiles.Add("tile" + i);
		// The common atlas holds the names that getAtlas(0 or below) users set, such as
		// "SwitchOn", "BorneOn", "Bubble", "coin" and "tank".
		gm.atlasCommon = Atlas("comp", "coin", "tank", "Victim", "Exit1", "BorneOn", "SwitchOn", "SwitchOff", "Bubble");
		gm.atlasWorlds = new UIAtlas[] { Atlas(tiles.ToArray()), Atlas(tiles.ToArray()), Atlas(tiles.ToArray()) };
		gm.AtlasFire = Atlas("Flamme01", "Flamme02", "Flamme03", "Flamme04", "Flamme05", "Flamme06", "Cendre01", "Cendre02", "Cendre03", "Cendre04", "Cendre05");
		gm.defaultMaterial = new PhysicMaterial();

		gm.prefabDecor = Tile<Decor>("Decor");
		gm.prefabPic = Tile<Pic>("Pic");
		gm.prefabEventBloc = Tile<EventBloc>("EventBloc");
		GameObject upDown = Obj("UpDown", null, Vector3.zero);
		upDown.layer = 9;
		upDown.AddComponent<UpDown>().sprite = Widget<UISprite>("sprite", upDown.transform, Vector3.zero, 50, 50);
		// The platform collider is 200 deep in z, far more than its 50 x 50 face.
		upDown.AddComponent<BoxCollider>().size = new Vector3(50, 50, 200);
		gm.prefabUpDown = Engine.Prefab(upDown);
		// Sprited returns the object with its sprite child, and the out sprite is then given to
		// the component added to the prefab.
		gm.prefabBorne = Engine.Prefab(Sprited("Borne", out UISprite s1));
		gm.prefabBorne.AddComponent<Borne>().sprite = s1;
		gm.prefabVictim = Engine.Prefab(Sprited("Victim", out UISprite s2));
		gm.prefabVictim.AddComponent<Victim>().sprite = s2;
		gm.prefabExit = Engine.Prefab(Sprited("Exit", out UISprite s3));
		gm.prefabExit.AddComponent<Exit>().sprite = s3;
		gm.prefabTeleporter = Engine.Prefab(Sprited("Teleporter", out UISprite s4));
		gm.prefabTeleporter.AddComponent<Teleporter>().sprite = s4;
		gm.prefabHiddenObject = Engine.Prefab(Sprited("HiddenObject", out UISprite s5));
		gm.prefabHiddenObject.AddComponent<ObjetCache>();
		gm.prefabBackground = Engine.Prefab(Sprited("BG", out UISprite s6));
		gm.prefabPoufAnim = Engine.Prefab(Sprited("Pouf", out UISprite s7));
		gm.prefabMagicPoufAnim = Engine.Prefab(Sprited("MagicPouf", out UISprite s8));
		GameObject talky = Obj("Talky", null, Vector3.zero);
		Talky t = talky.AddComponent<Talky>();
		t.bubble = Obj("bubble", talky.transform, Vector3.zero);
		t.label = t.bubble.AddComponent<UILabel>();
		// Host reads this bubble's active state and its label's text to report what the Talky
		// says.
		gm.prefabTalky = Engine.Prefab(talky);

		GameObject pompier = Body("Pompier", out FootCollider foot, out GameObject anim);
		Pompier p = pompier.AddComponent<Pompier>();
		p.footCollider = foot;
		// Pompier gets the animation child as a GameObject, while Ennemi2 below takes its
		// SkeletonAnimation component.
		p.mAnim2 = anim;
		gm.prefabPompier = Engine.Prefab(pompier);

		GameObject e2 = Body("Ennemi2", out foot, out anim);
		Ennemi2 r = e2.AddComponent<Ennemi2>();
		r.footCollider = foot;
		r.mAnim = anim.GetComponent<SkeletonAnimation>();
		gm.prefabEnnemi2 = Engine.Prefab(e2);
		GameObject e3 = Body("Ennemi3", out foot, out anim);
		Ennemi3 c = e3.AddComponent<Ennemi3>();
		c.mAnim = anim;
		c.spriteFleche = Widget<UISprite>("fleche", e3.transform, new Vector3(0, 50, 0), 20, 20);
		gm.prefabEnnemi3 = Engine.Prefab(e3);
		GameObject e4 = Body("Ennemi4", out foot, out anim);
		Ennemi4 b = e4.AddComponent<Ennemi4>();
		b.footCollider = foot;
		b.mAnim = anim;
		gm.prefabEnnemi4 = Engine.Prefab(e4);
		GameObject e5 = Body("Ennemi5", out foot, out anim);
		Ennemi5 th = e5.AddComponent<Ennemi5>();
		th.footCollider = foot;
		th.mAnim = anim;
		gm.prefabEnnemi5 = Engine.Prefab(e5);
		GameObject e6 = Body("Ennemi6", out foot, out anim);
		Ennemi6 sp = e6.AddComponent<Ennemi6>();
		sp.footCollider = foot;
		sp.mAnim = anim;
		sp.spriteString = Widget<UISprite>("string", e6.transform, Vector3.zero, 2, 1);
		gm.prefabEnnemi6 = Engine.Prefab(e6);
		GameObject pet = Body("Truc", out foot, out anim);
		Truc tr = pet.AddComponent<Truc>();
		tr.footCollider = foot;
		tr.mAnim = anim;
		gm.prefabTruc = Engine.Prefab(pet);
	}

	static GameObject Tile<T>(string name) where T : Decor
	{
		GameObject go = Obj(name, null, Vector3.zero);
		// Since T must derive from Decor, Pic and EventBloc share Decor's sprite field, and the
		// list command hides them like any other tile.
		go.AddComponent<T>().sprite = Widget<UISprite>("sprite", go.transform, Vector3.zero, 50, 50);
		return Engine.Prefab(go);
	}

	static GameObject Sprited(string name, out UISprite sprite)
	{
		GameObject go = Obj(name, null, Vector3.zero);
		sprite = Widget<UISprite>("sprite", go.transform, Vector3.zero, 50, 50);
		return go;
	}

	/// <summary>
	/// A body of 40 x 48 on layer 10, with a trigger box at its feet and an animation child.
	/// </summary>
	static GameObject Body(string name, out FootCollider foot, out GameObject anim)
	{
		GameObject go = Obj(name, null, Vector3.zero);
		go.layer = 10;
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>().size = new Vector3(40, 48, 40);
		GameObject f = Obj("FootCollider", go.transform, Vector3.zero);
		f.layer = 10;
		BoxCollider fb = f.AddComponent<BoxCollider>();
		fb.isTrigger = true;
		// The center of -24 is half the 48-unit body height, so the 10-high trigger spans y -29 to
		// -19 around the body's bottom edge. It is narrower than the body, at 30 units wide.
		fb.center = new Vector3(0, -24, 0);
		fb.size = new Vector3(30, 10, 40);
		foot = f.AddComponent<FootCollider>();
		anim = Obj("anim", go.transform, Vector3.zero);
		anim.AddComponent<SkeletonAnimation>();
		anim.AddComponent<MeshRenderer>();
		return go;
	}
}
