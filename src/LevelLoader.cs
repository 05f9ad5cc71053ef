/*
 * Builds a game level from a binary TextAsset under Resources/Levels. Initialize clears the
 * "PanelGame" object's children and GameManager's registries, then loadLevel reads a record count
 * and hands each record to an r* parser chosen by its type byte, then reads the wall boxes. Each
 * parser reads all its fields and tests the record's game-mode bits. Only then does it spawn an
 * object through gp, place it on a 50-unit grid through nm and register it in GameManager lists.
 * Tiles gather in the static decors list, which is published to GameManager.decors and dropped at
 * the end. The public add_* and CreateObject helpers spawn the same kinds of objects outside the
 * record loop.
 */
using System;
using UnityEngine;

public class
LevelLoader {
	/// <summary>
	/// Record type bytes in the level data; loadLevel dispatches on these values and gp maps them
	/// to new objects.
	/// </summary>
	private const int TYPE_TILE  		= 0;
	private const int TYPE_UPDOWN  	= 1;
	private const int TYPE_HYDRANT  	= 2;
	private const int TYPE_COIN  		= 3;
	private const int TYPE_BOMBER  	= 4;
	private const int TYPE_CRAWLER  	= 5;
	private const int TYPE_FIREMAN  	= 6;
	private const int TYPE_FLAMMER  	= 7;
	private const int TYPE_RUNNER  	= 8;
	private const int TYPE_SPIDER  	= 9;
	private const int TYPE_THROWER  	= 10;
	private const int TYPE_VICTIM  	= 11;
	private const int TYPE_EXIT  		= 12;
	private const int TYPE_HURT  		= 13;
	private const int TYPE_TELEPORT  	= 14;
	private const int TYPE_TRIGGER  	= 15;
	private const int TYPE_PET  		= 16;
	private const int TYPE_HIDDENOBJECT = 17;
	private const int TYPE_BUBBLEBLAST = 18;
	private const int TYPE_BOSS1 		= 19;
	private const int TYPE_SWITCH 		= 20;
	private const int TYPE_TANK 		= 21;
	
	/// <summary>
	/// No branch in loadLevel matches this value; gp maps it, like TYPE_TILE, to the decor prefab.
	/// </summary>
	private const int
	TYPE_CUSTOM = 99;
	/// <summary>
	/// Negative values are never matched by the type-byte dispatch in loadLevel; rBox passes
	/// TYPE_BOX to gp directly.
	/// </summary>
	private const int
	TYPE_BOX = -1;
	private const int
	TYPE_BG = -2;

	/// <summary>
	/// Rotation in degrees for each flip code from Read_Flip: code 1 gives H 180 and V 0, code 2
	/// gives V 180 only, code 3 gives both, and 0 or 4 give neither. The code must stay within 0..4
	/// or the lookup throws.
	/// </summary>
	static readonly int[]
	FLIP_H 	= new int[]{ 0, 180, 0, 180, 0 };
	static readonly int[]
	FLIP_V 	= new int[]{ 0, 0, 180, 180, 0 };

	/// <summary>
	/// Holds tiles and hurt tiles during a single loadLevel call and is null outside it, so rTile
	/// and rHurt only work while loading.
	/// </summary>
	private static ListOf<Decor> decors;
	private static GameObject root;

	/// <summary>
	/// Returns false when the asset or its bytes are missing. An id of -1 loads "testLevel";
	/// otherwise idL is zero-padded to two digits, so idW 2 and idL 5 give "level_2_05". clearLevel
	/// runs first, so a failed load still leaves the panel emptied.
	/// </summary>
	public static bool Initialize(int idW, int idL)
	{
		bool rt = false;

		root = GameObject.Find("PanelGame").gameObject;

		clearLevel(root);
		if(idW == -1 || idL == -1){
			rt = loadLevel("testLevel"); 
		} else {
			rt = loadLevel("level_" + idW + "_" + String.Format("{0:00}", idL)); 
		}
		return rt;
	}

	/// <summary>
	/// Counts tile and hurt records to give each a distinct depth; clearLevel resets it to zero.
	/// </summary>
	private static int count;
	/// <summary>
	/// Resets the GameManager registries and destroys every child of pRoot except those named "BG"
	/// or "talky".
	/// </summary>
	private static void clearLevel(GameObject pRoot)
	{
		// This local shadows the static count and bounds the loop to the number of children
		// present at the start.
		int count = pRoot.transform.childCount;
		int k = 0;
		LevelLoader.count = 0;

		GameManager.decors = null;
		GameManager.switchables.Clear();
		GameManager.switches.Clear();
		GameManager.platforms.Clear();
		GameManager.ennemies.Clear();
		GameManager.pompiers.Clear();

		while(pRoot.transform.childCount > 0)
		{
			// DestroyImmediate removes the child at once, so index k then holds the next child; k
			// moves on only past kept children.
			GameObject obj = pRoot.transform.GetChild(k).gameObject;
			if( !"BG".Equals(obj.name)  && !"talky".Equals(obj.name) )
			GameObject.DestroyImmediate(obj);
			else k++;
			count--;
			if(count <= 0) break;
		}
	}

	/// <summary>
	/// Creates a fresh object for a record type. Most types instantiate a GameManager prefab, coins
	/// and tanks come from GameManager factories, flammers come from Fire.create, and TYPE_BOX
	/// makes a bare "Wall" object. Unmapped types return null.
	/// </summary>
	static GameObject gp(int tag){
		if(tag == TYPE_TILE) 		return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabDecor);
		if(tag == TYPE_UPDOWN) 	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabUpDown);
		if(tag == TYPE_HYDRANT) 	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabBorne);
		if(tag == TYPE_COIN) 		return GameManager.newCoin(0f, 0f, 0f, 0f, 1).gameObject;
		if(tag == TYPE_TANK) 		return GameManager.newTank(0f, 0f, 0f, 0f, 1).gameObject;
		if(tag == TYPE_BOMBER)	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabEnnemi4);
		if(tag == TYPE_CRAWLER)	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabEnnemi3);
		if(tag == TYPE_FIREMAN)	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabPompier);
		if(tag == TYPE_FLAMMER)	return Fire.create().gameObject;
		if(tag == TYPE_RUNNER)	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabEnnemi2);
		if(tag == TYPE_SPIDER) 	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabEnnemi6);
		if(tag == TYPE_THROWER) 	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabEnnemi5);
		if(tag == TYPE_VICTIM) 	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabVictim);
		if(tag == TYPE_EXIT) 		return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabExit);
		if(tag == TYPE_HURT) 		return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabPic);
		if(tag == TYPE_TELEPORT) 	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabTeleporter);
		if(tag == TYPE_TRIGGER) 	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabEventBloc);
		if(tag == TYPE_PET) 		return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabTruc);
		if(tag == TYPE_BG) 		return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabBackground);
		if(tag == TYPE_CUSTOM) 	return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabDecor);
		if(tag == TYPE_HIDDENOBJECT) return (GameObject) GameObject.Instantiate(GameManager.Instance.prefabHiddenObject);
		if(tag == TYPE_BOX) 		return new GameObject("Wall");
		return null;
	}

	/// <summary>
	/// Converts grid cells to local units at 50 per cell: column 10 maps to x 0 and column 12 to
	/// 100. Rows grow downward, so row 6 is y 0 and row 8 is y -100.
	/// </summary>
	public static int scaleX(int v){ return (v - 10) * 50; }
	public static int scaleY(int v){ return (6 - v) * 50; }

	/// <summary>
	/// Parents obj under root, resets its scale and places it at the cell's grid position with
	/// depth z. Enemies, firemen, victims and pets pass -1; the rest pass 0. Returns null when obj
	/// is null.
	/// </summary>
	static GameObject nm(GameObject obj, int col, int row, int z){
		if(obj == null) return null;
		obj.transform.parent = root.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = new Vector3( scaleX(col), scaleY(row), z );
		return obj;
	}

	/// <summary>
	/// Tile record: col and row as Int16, a flags byte, a tile id byte, then the optional fields
	/// that the Read_* calls pick from flags. Every field is consumed before the mode check, so the
	/// reader stays aligned with the next record even when the tile is skipped.
	/// </summary>
	static void rTile(ByteArrayReader j){
		/* PARSER */
		count++;
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		
		int flags = j.ReadByte();
		
		int tile_id = j.ReadByte();
		
		int angle = j.Read_Angle(flags);
		int flip = j.Read_Flip(flags);
		int ofsX = j.Read_OfsX(flags);
		int ofsY = j.Read_OfsY(flags);
		if(!check_Mode(flags)) return;
		
		GameObject go = nm(gp(TYPE_TILE),col,row, 0);
		Decor t = go.GetComponent<Decor>();
		
		// The stored tile id is 1-based. The depth -count/100 gives each later tile a slightly
		// lower z; for example, the 5th counted record gets -0.05.
		t.SetData(tile_id-1, angle, FLIP_H[flip], FLIP_V[flip], ofsX, ofsY, -count/100.0f);
		decors.Add(t);
	}
	/// <summary>
	/// Same layout as rTile, but spawns a hurting decor and calls setPic on it; it also advances
	/// the depth counter and joins decors.
	/// </summary>
	static void rHurt(ByteArrayReader j){
		/* PARSER */
		count++;
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		
		int flags = j.ReadByte();
		
		int tile_id = j.ReadByte();
		
		int angle = j.Read_Angle(flags);
		int flip = j.Read_Flip(flags);
		int ofsX = j.Read_OfsX(flags);
		int ofsY = j.Read_OfsY(flags);
		if(!check_Mode(flags)) return;
		
		GameObject go = nm(gp(TYPE_HURT),col,row, 0);
		Pic t = go.GetComponent<Pic>();
		
		t.SetData(tile_id-1, angle, FLIP_H[flip], FLIP_V[flip], ofsX, ofsY, -count/100.0f);
		t.setPic();
		decors.Add(t);
	}
	/// <summary>
	/// Moving platform: two extra Int16 values before the tile id go to Setup, the flag fields
	/// include a tag, and a second flags byte carries bit 0 for enabled and bit 1 for loop. It
	/// registers as both a switchable and a platform, is not added to decors and gets depth 0.
	/// </summary>
	static void rUpDown(ByteArrayReader j){
		/* PARSER */
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		
		int flags = j.ReadByte();
		
		int ofs_x = j.ReadInt16();
		int ofs_y = j.ReadInt16();
		int tile_id = j.ReadByte();
		
		int angle = j.Read_Angle(flags);
		int flip = j.Read_Flip(flags);
		int ofsX = j.Read_OfsX(flags);
		int ofsY = j.Read_OfsY(flags);
		int tag = j.Read_Tag(flags);
		
		int flags2 = j.ReadByte();
		if(!check_Mode(flags)) return;
		
		GameObject go = nm(gp(TYPE_UPDOWN),col,row, 0);
		UpDown t = go.GetComponent<UpDown>();
		
		t.SetData(tile_id-1, angle, FLIP_H[flip], FLIP_V[flip], ofsX, ofsY, 0);
		t.Setup(ofs_x, ofs_y, check_Enabled(flags2), check_IsLoop(flags2), tag);

		GameManager.switchables.Add(t);
		GameManager.platforms.Add(t);
	}
	/// <summary>
	/// Reads an Int16 id after the flags and passes it to setObjetCache.
	/// </summary>
	static void rHiddenObject(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		
		int flags = j.ReadByte();
		
		int id = j.ReadInt16();

		if(!check_Mode(flags)) return;
		
		GameObject go = nm(gp(TYPE_HIDDENOBJECT),col,row, 0);
		ObjetCache obj = go.GetComponent<ObjetCache>();
		obj.setObjetCache(id);
	}

	static void rHydrant(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_HYDRANT),col,row, 0);
	}
	static void rCoin(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_COIN),col,row, 0);
		Coin obj = go.GetComponent<Coin>();
		obj.isStatic = true;
	}
	static void rTank(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_TANK),col,row, 0);
		Tank obj = go.GetComponent<Tank>();
		obj.isStatic = true;
	}
	/// <summary>
	/// The enemy parsers share one layout (col, row, flags) and register through
	/// GameManager.AddEnnemie. loadLevel calls OnActivate on all enemies once every record and wall
	/// is read.
	/// </summary>
	static void rFlammer(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_FLAMMER),col,row, -1);
		Ennemi1 obj = go.GetComponent<Ennemi1>();
		GameManager.AddEnnemie(obj);
	}
	static void rRunner(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_RUNNER),col,row, -1);
		Ennemi2 obj = go.GetComponent<Ennemi2>();
		obj.setEnnemi( go.transform.localPosition );
		GameManager.AddEnnemie(obj);
	}
	/// <summary>
	/// Adds an Int16 range after the flags, which is passed to setEnnemi together with
	/// Vector3.zero.
	/// </summary>
	static void rCrawler(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		int range = j.ReadInt16();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_CRAWLER),col,row, -1);
		Ennemi3 obj = go.GetComponent<Ennemi3>();
		obj.setEnnemi( Vector3.zero, range );
		GameManager.AddEnnemie(obj);
	}
	static void rBomber(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_BOMBER),col,row, -1);
		Ennemi4 obj = go.GetComponent<Ennemi4>();
		obj.setEnnemi( go.transform.localPosition );
		GameManager.AddEnnemie(obj);
	}
	static void rThrower(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_THROWER),col,row, -1);
		Ennemi5 obj = go.GetComponent<Ennemi5>();
		obj.setEnnemi( go.transform.localPosition );
		GameManager.AddEnnemie(obj);
	}
	static void rSpider(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_SPIDER),col,row, -1);
		Ennemi6 obj = go.GetComponent<Ennemi6>();
		obj.setEnnemi( go.transform.localPosition );
		GameManager.AddEnnemie(obj);
	}
	/// <summary>
	/// playerIndex is the list count before Add, so the first fireman gets 0; loadLevel makes index
	/// 0 Player1.
	/// </summary>
	static void rFireman(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_FIREMAN),col,row, -1);
		Pompier obj = go.GetComponent<Pompier>();
		obj.playerIndex = GameManager.pompiers.Count;
		obj.setPompier( go.transform.localPosition );
		GameManager.pompiers.Add(obj);
	}
	static void rVictim(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_VICTIM),col,row, -1);
		Victim obj = go.GetComponent<Victim>();
		obj.setVictim();
	}
	static void rExit(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_EXIT),col,row, 0);
		Exit obj = go.GetComponent<Exit>();
		obj.setSprite();
	}
	/// <summary>
	/// dx and dy are two Int16 fields after the flags, passed to setTeleporter.
	/// </summary>
	static void rTeleport(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		int dx = j.ReadInt16();
		int dy = j.ReadInt16();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_TELEPORT),col,row, 0);
		Teleporter obj = go.GetComponent<Teleporter>();
		obj.setTeleporter(dx, dy);
		obj.setSprite();
	}
	/// <summary>
	/// Reads an event id and a further Int16 after the flags; only the event id is applied to the
	/// block.
	/// </summary>
	static void rTrigger(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		int event_id = j.ReadInt16();
		int flags2 = j.ReadInt16();
		if(!check_Mode(flags)) return;
		GameObject go = nm(gp(TYPE_TRIGGER),col,row, 0);
		EventBloc e = go.GetComponent<EventBloc>();
		e.eventID = event_id;
	}
	/// <summary>
	/// Spawns only when getPetSkin returns 0, and stores the object as GameManager's mTruc. setTruc
	/// gets Random.value times 3, truncated, plus one, so usually 1, 2 or 3.
	/// </summary>
	static void rPet(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		if(!check_Mode(flags)) return;
		if(VarsManager.Instance.getPetSkin() == 0){
			GameObject go = nm(gp(TYPE_PET),col,row, -1);
			GameManager.Instance.mTruc = go;
			Truc t = go.GetComponent<Truc>();
			t.setTruc( (int)(UnityEngine.Random.value*3)+1, false );
		}
	}
	/// <summary>
	/// Skipped when VarsManager.getSecret reports its tag. It spawns through add_BubbleBlast
	/// instead of gp, at the same grid position with depth 0.
	/// </summary>
	static void rBubbleBlast(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		int tag = j.Read_Tag(flags);
		if(!check_Mode(flags)) return;
		if(VarsManager.getSecret(tag)) return;
		add_BubbleBlast(new Vector3(scaleX(col),scaleY(row)), tag);
	}
	static void rBoss1(ByteArrayReader j){
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		int flags = j.ReadByte();
		int tag = j.Read_Tag(flags);
		if(!check_Mode(flags)) return;
		if(VarsManager.getSecret(tag)) return;
		add_Boss1(new Vector3(scaleX(col),scaleY(row)), tag);
	}
	/// <summary>
	/// Switch record: the flag fields including a tag, then a second flags byte. Bit 0 of that byte
	/// sets enabled, and bit 1 adds an Int32 lock time, which is 0 without it.
	/// </summary>
	static void rSwitch(ByteArrayReader j){
		/* PARSER */
		int col = j.ReadInt16();
		int row = j.ReadInt16();
		
		int flags = j.ReadByte();
		
		int angle = j.Read_Angle(flags);
		int flip = j.Read_Flip(flags);
		int ofsX = j.Read_OfsX(flags);
		int ofsY = j.Read_OfsY(flags);
		int tag = j.Read_Tag(flags);
		
		int flags2 = j.ReadByte();
		bool enable = check_Enabled(flags2);
		int lock_time = check_IsLoop(flags2) ? j.ReadInt32() : 0;
		if(!check_Mode(flags)) return;
		
		BlocSwitch t = add_Switch(new Vector3(scaleX(col),scaleY(row)));
		t.setup(angle, FLIP_H[flip], FLIP_V[flip], ofsX, ofsY, 0, tag, lock_time, enable);
	}

	/// <summary>
	/// Wall box record: start and end cells as four Int16 values. It has no flags, so boxes load in
	/// every game mode. The object sits at the start cell on layer 9.
	/// </summary>
	static void rBox(ByteArrayReader j){
		int sc = j.ReadInt16();
		int sr = j.ReadInt16();
		int ec = j.ReadInt16();
		int er = j.ReadInt16();

		GameObject go = nm(gp(TYPE_BOX),sc,sr,0);
		go.layer = 9;
		BoxCollider c = go.AddComponent<BoxCollider>();
		
		// Example: start (2,3) and end (6,5) give w 200 and h 100, so center (75,-25) and size
		// (201,101,200). The collider then spans about x -25 to 175 and y 25 to -75 around the
		// start cell's position; y is negated because rows go down.
		int w = (ec - sc) * 50;
		int h = (er - sr) * 50;

		int w2 = w >> 1;
		int h2 = h >> 1;
		
		c.center = new Vector3( w2-25, -h2+25, 0 );
		c.size = new Vector3( w+1, h+1, 200 );
		c.material = GameManager.Instance.defaultMaterial;
		c.enabled = true;
	}

	/// <summary>
	/// Bits of the second flags byte: bit 0 is enabled and bit 1 is loop. rSwitch reads bit 1 as
	/// the presence of a lock time.
	/// </summary>
	private static bool check_Enabled(int f){ return (f & 1) == 1; }
	private static bool check_IsLoop(int f){ return (f & 2) == 2; }
	/// <summary>
	/// Bit tests on the first flags byte: bit 0 angle, bit 1 flip, bit 2 X offset, bit 3 Y offset,
	/// bit 7 tag.
	/// </summary>
	private static bool check_Angle(int f){ return (f & 1) == 1; }
	private static bool check_Flip(int f){ return (f & 2) == 2; }
	private static bool check_OfsX(int f){ return (f & 4) == 4; }
	private static bool check_OfsY(int f){ return (f & 8) == 8; }
	/// <summary>
	/// Dividing by TYPE_PET (16) shifts flags right four bits, leaving bits 4-6 as a mode mask that
	/// is ANDed with VarsManager.GameMode. For example, flags 0x30 give mask 3, so the record loads
	/// when GameMode is 1 or 2 but not 4.
	/// </summary>
	private static bool check_Mode(int f){ return ( ( (((f / TYPE_PET) & 0x07) & VarsManager.GameMode) ) != 0); }
	private static bool check_Tag(int f){ return (f & 128) == 128; }

	/// <summary>
	/// Layout: an Int32 record count, records of one type byte plus payload, then an Int32 box
	/// count and the boxes. Returns false when the TextAsset or its bytes are missing.
	/// </summary>
	private static bool loadLevel(string assetName){
		TextAsset res = (TextAsset) Resources.Load("Levels/"+assetName, typeof(TextAsset)) ;
		if(res == null) return false;
		
		byte[] data = res.bytes;
		if(data == null) return false;
		
		decors = new ListOf<Decor>();
		ByteArrayReader j = new ByteArrayReader( data );
		
		int len = j.ReadInt32();
		
		for(int i=0;i<len;i++){
			int type = j.ReadByte();
			if(type == TYPE_TILE) 	 rTile(j);
			else if(type == TYPE_UPDOWN)  rUpDown(j);
			else if(type == TYPE_HYDRANT) rHydrant(j);
			else if(type == TYPE_COIN)    rCoin(j);
			else if(type == TYPE_BOMBER)  rBomber(j);
			else if(type == TYPE_CRAWLER) rCrawler(j);
			else if(type == TYPE_FIREMAN) rFireman(j);
			else if(type == TYPE_FLAMMER) rFlammer(j);
			else if(type == TYPE_RUNNER)  rRunner(j);
			else if(type == TYPE_SPIDER)  rSpider(j);
			else if(type == TYPE_THROWER) rThrower(j);
			else if(type == TYPE_VICTIM)  rVictim(j);
			else if(type == TYPE_EXIT)  	 rExit(j);
			else if(type == TYPE_HURT) 	 rHurt(j);
			else if(type == TYPE_TELEPORT)rTeleport(j);
			else if(type == TYPE_TRIGGER) rTrigger(j);
			else if(type == TYPE_PET) 	 rPet(j);
			else if(type == TYPE_HIDDENOBJECT)rHiddenObject(j);
			else if(type == TYPE_BUBBLEBLAST) rBubbleBlast(j);
			else if(type == TYPE_BOSS1) rBoss1(j);
			else if(type == TYPE_SWITCH) rSwitch(j);
			else if(type == TYPE_TANK) rTank(j);
		}
		
		len = j.ReadInt32();
		for(int i=0;i<len;i++){
			rBox(j);
		}
		// Publishes the tiles as a fixed array for GameManager, then drops the static list.
		GameManager.decors = decors.ToArray();
		// The first fireman in the data becomes Player1. In two-player mode, add_Pompier spawns a
		// second fireman at the same spot with playerIndex 1.
		if(GameManager.pompiers.Count > 0){
			GameManager.Instance.Player1 = GameManager.pompiers[0];
			if(VarsManager.Instance.twoPlayer)
				add_Pompier(GameManager.Instance.Player1.transform.localPosition);
		}

		// Enemies activate only after all records and walls exist.
		for(int i=0;i<GameManager.ennemies.Count; i++){
			GameManager.ennemies[i].OnActivate();
		}

		decors = null;

		return true;
	}

	/// <summary>
	/// Instantiates prefab under panelGame with identity rotation, unit scale and local position p,
	/// then returns its T component; GetComponent gives null if the prefab has none.
	/// </summary>
	public static T CreateObject<T>(string n, Vector3 p, GameObject prefab) where T : MonoBehaviour {
		GameObject new_go = (GameObject) GameObject.Instantiate(prefab);
		Transform new_tr = new_go.transform;
		new_tr.parent = GameManager.instance.panelGame.transform;
		new_tr.localRotation = Quaternion.identity;
		new_tr.localScale = Vector3.one;
		new_tr.localPosition = p;
		T bc = new_go.GetComponent<T>();
		return bc;
	}
	
	/// <summary>
	/// Same placement, but builds an empty object named n and adds a new T to it.
	/// </summary>
	public static T CreateObject<T>(string n, Vector3 p) where T : MonoBehaviour {
		GameObject new_go = new GameObject(n);
		Transform new_tr = new_go.transform;
		new_tr.parent = GameManager.instance.panelGame.transform;
		new_tr.localRotation = Quaternion.identity;
		new_tr.localScale = Vector3.one;
		new_tr.localPosition = p;
		T bc = new_go.AddComponent<T>();
		return bc;
	}

	/// <summary>
	/// Joins the enemy list, so loadLevel's OnActivate pass covers it when it spawns during
	/// loading.
	/// </summary>
	public static BubbleBlast add_BubbleBlast(Vector3 p, int tag) {
		BubbleBlast pa = CreateObject<BubbleBlast>("BubbleBlast", p);
		GameManager.ennemies.Add(pa);
		pa.TagID = tag;
		return pa;
	}

	public static Boss1 add_Boss1(Vector3 p, int tag) {
		Boss1 pa = CreateObject<Boss1>("Boss1", p);
		GameManager.ennemies.Add(pa);
		pa.TagID = tag;
		return pa;
	}

	/// <summary>
	/// Goes on layer 8 and is listed both as a switchable and as a switch.
	/// </summary>
	public static BlocSwitch add_Switch(Vector3 p) {
		BlocSwitch pa = CreateObject<BlocSwitch>("BlocSwitch", p);
		pa.gameObject.layer = 8;
		GameManager.switchables.Add(pa);
		GameManager.switches.Add(pa);
		return pa;
	}

	public static Projectile2 add_Projectile2(Vector3 p, Vector3 v) {
		Projectile2 pa = CreateObject<Projectile2>("Projectile2", p);
		pa.vel = v;
		return pa;
	}

	/// <summary>
	/// Instantiated without a parent or position, so it keeps the prefab's transform.
	/// </summary>
	public static Talky add_Talky() {
		GameObject new_go = (GameObject) GameObject.Instantiate(GameManager.Instance.prefabTalky);
		Talky t = new_go.GetComponent<Talky>();
		t.setTalky();
		return t;
	}

	/// <summary>
	/// Spawns a fireman from the prefab with the next playerIndex; loadLevel uses it for the second
	/// player.
	/// </summary>
	public static Pompier add_Pompier(Vector3 p) {
		Pompier pa = CreateObject<Pompier>("Pompier", p, GameManager.Instance.prefabPompier);
		pa.playerIndex = GameManager.pompiers.Count;
		pa.setPompier( pa.transform.localPosition );
		GameManager.pompiers.Add(pa);
		return pa;
	}
}
