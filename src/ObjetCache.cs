using UnityEngine;

/// <summary>
/// A hidden object: Player1 finds it by touching it, and a found one isn't shown again.
/// </summary>
public class ObjetCache : MonoBehaviour {
	private int id;

	public void setObjetCache(int id) {
		this.id = id;
		if (VarsManager.Instance.getObjetCacheFound(id)) {
			Destroy(gameObject);
		}
	}

	public void Update() {
		if (GameManager.Instance.Status != GameManager.RUNNING) return;
		Pompier p = GameManager.Instance.Player1;
		if (Mathf.Abs(transform.localPosition.x - p.transform.localPosition.x) < 40 && Mathf.Abs(transform.localPosition.y - p.transform.localPosition.y) < 40) {
			VarsManager.Instance.setObjetCacheFound(id);
			Destroy(gameObject);
		}
	}
}
