using UnityEngine;

/// <summary>
/// Someone to rescue: Player1's touch counts the victim and takes it away.
/// </summary>
public class Victim : MonoBehaviour {
	public UISprite sprite;

	public void setVictim() {
		sprite.atlas = GameManager.getAtlas(-1);
		sprite.spriteName = "Victim";
	}

	public void Update() {
		if (GameManager.Instance.Status != GameManager.RUNNING) return;
		Pompier p = GameManager.Instance.Player1;
		if (Mathf.Abs(transform.localPosition.x - p.transform.localPosition.x) < 40 && Mathf.Abs(transform.localPosition.y - p.transform.localPosition.y) < 40) {
			GameManager.Instance.victims++;
			Destroy(gameObject);
		}
	}
}
