using UnityEngine;

/// <summary>
/// A hydrant: Player1 near it makes it the checkpoint and gets refilled.
/// </summary>
public class Borne : MonoBehaviour {
	public UISprite sprite;

	public void Update() {
		if (GameManager.Instance.Status != GameManager.RUNNING) return;
		Pompier p = GameManager.Instance.Player1;
		if (Mathf.Abs(transform.localPosition.x - p.transform.localPosition.x) < 50 && Mathf.Abs(transform.localPosition.y - p.transform.localPosition.y) < 50) {
			if (p.setLastBorne(transform.localPosition)) {
				sprite.spriteName = "BorneOn";
			}
			p.refill();
		}
	}
}
