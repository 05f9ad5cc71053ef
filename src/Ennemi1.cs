using UnityEngine;

/// <summary>
/// A fire, drawn by the Fire beside it. While it burns it kills Player1 on contact; put out it
/// turns to ashes, which stay.
/// </summary>
public class Ennemi1 : BaseEntity {
	public Fire mAnim;
	public bool giveNothing;
	/// <summary>
	/// 1 while burning; each drop takes 0.25 and 0 is ashes.
	/// </summary>
	public float life;

	public override int BaseType {
		get { return 1; }
	}

	public void setEnnemi(Vector3 pos) {
		transform.parent = GameManager.Instance.panelGame.transform;
		transform.localScale = Vector3.one;
		transform.localPosition = pos;
		life = 1;
	}

	public void Update() {
		if (GameManager.Instance.Status != GameManager.RUNNING || life <= 0) return;
		Pompier p = GameManager.Instance.Player1;
		if (Common.Absi(transform.localPosition.x - p.transform.localPosition.x) < 45 && Common.Absi(transform.localPosition.y - p.transform.localPosition.y) < 45) {
			p.laMort();
		}
	}

	public override void OnGoutteHit(Goutte goutte) {
		// Ashes take no hit, so drops pass over them.
		if (life > 0) {
			life -= 0.25f;
			if (life <= 0) {
				Die();
			}
			goutte.ruisselle();
		}
	}

	public override void Die() {
		life = 0;
		mAnim.SetAsh();
		Sounds.snd_mob1_kill.Play();
		if (!giveNothing) {
			GameManager.GiveBonus(transform.position, Config.bonuses.fire);
		}
	}
}
