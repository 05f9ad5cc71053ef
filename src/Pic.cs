/*
 * Each running frame, a tile that setPic has armed calls Player1's laMort while their local
 * positions lie under 40 apart on both axes.
 */
using UnityEngine;

/// <summary>
/// A hurt tile: Player1 touching it dies.
/// </summary>
public class Pic : Decor {
	private bool armed;

	public void setPic() {
		armed = true;
	}

	public void Update() {
		if (GameManager.Instance.Status != GameManager.RUNNING || !armed) return;
		Pompier p = GameManager.Instance.Player1;
		if (Mathf.Abs(transform.localPosition.x - p.transform.localPosition.x) < 40 && Mathf.Abs(transform.localPosition.y - p.transform.localPosition.y) < 40) {
			p.laMort();
		}
	}
}
