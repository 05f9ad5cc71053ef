using UnityEngine;

/// <summary>
/// A switch that water toggles, unless it is locked. Each toggle turns every switchable with the
/// same Ident on or off to match, then locks the switch for lockTime milliseconds.
/// </summary>
public class BlocSwitch : MonoBehaviour, ISwitchable {
	private UISprite sprite;
	private int tagID;
	private int lockTime;
	private float timeLock;
	private bool on;

	public void setup(int angle, int flipH, int flipV, int ofsX, int ofsY, float z, int tag, int lockTime, bool enable) {
		sprite = this.New<UISprite>("sprite", transform, new Vector3(ofsX, ofsY, z));
		sprite.transform.localScale = new Vector3(50, 50, 1);
		sprite.transform.localEulerAngles = new Vector3(flipV, flipH, angle);
		sprite.atlas = GameManager.getAtlas(-1);
		tagID = tag;
		this.lockTime = lockTime;
		on = enable;
		draw();
	}

	private void draw() {
		sprite.spriteName = on ? "SwitchOn" : "SwitchOff";
	}

	public int Ident {
		get { return tagID; }
	}

	public bool IsON {
		get { return on; }
	}

	public bool IsOFF {
		get { return !on; }
	}

	public bool Toggle() {
		if (timeLock > 0) return false;
		on = !on;
		draw();
		ListOf<ISwitchable> l = GameManager.switchables;
		for (int i = 0; i < l.Count; i++) {
			if (l[i] == (ISwitchable)this || l[i].Ident != tagID) continue;
			if (on) l[i].SwitchON();
			else l[i].SwitchOFF();
		}
		timeLock = lockTime / 1000f;
		return true;
	}

	public bool SwitchON() {
		on = true;
		draw();
		return true;
	}

	public bool SwitchOFF() {
		on = false;
		draw();
		return true;
	}

	public void Update() {
		if (timeLock > 0) timeLock -= Time.deltaTime;
	}
}
