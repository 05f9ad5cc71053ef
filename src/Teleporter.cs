using UnityEngine;

/// <summary>
/// Sends Player1 to its target cell on touch.
/// </summary>
public class Teleporter : MonoBehaviour {
	public UISprite sprite;
	private int dx;
	private int dy;

	public void setTeleporter(int dx, int dy) {
		this.dx = dx;
		this.dy = dy;
	}

	/// <summary>
	/// One sprite a world, as Exit does.
	/// </summary>
	public void setSprite() {
		if (VarsManager.Instance.worldToLoad == 2) {
			sprite.spriteName = "Teleporter2";
		} else if (VarsManager.Instance.worldToLoad == 3) {
			sprite.spriteName = "Teleporter3";
		} else {
			sprite.spriteName = "Teleporter1";
		}
	}

	public void Update() {
		if (GameManager.Instance.Status != GameManager.RUNNING) return;
		Pompier p = GameManager.Instance.Player1;
		if (Mathf.Abs(transform.localPosition.x - p.transform.localPosition.x) < 30 && Mathf.Abs(transform.localPosition.y - p.transform.localPosition.y) < 30) {
			p.tpHere(dx, dy);
		}
	}
}
