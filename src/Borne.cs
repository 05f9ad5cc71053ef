using UnityEngine;

/// <summary>
/// A hydrant: a fireman near it makes it his checkpoint and gets refilled.
/// </summary>
public class Borne : MonoBehaviour {
	public UISprite sprite;

	public void Update() {
		if (GameManager.Instance.Status != GameManager.RUNNING) return;
		for (int i = 0; i < GameManager.pompiers.Count; i++) {
			Pompier p = GameManager.pompiers[i];
			if (Mathf.Abs(transform.localPosition.x - p.transform.localPosition.x) < 50 && Mathf.Abs(transform.localPosition.y - p.transform.localPosition.y) < 50) {
				if (p.setLastBorne(transform.localPosition)) {
					sprite.spriteName = "BorneOn";
				}
				p.refill();
			}
		}
	}
}
