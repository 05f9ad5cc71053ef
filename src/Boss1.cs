using UnityEngine;

/// <summary>
/// The boss: kills Player1 on contact, throws a Projectile2 at Player1 every two seconds, and
/// falls after many drops, giving its bonus; a beaten boss is never placed again.
/// </summary>
public class Boss1 : BaseEntity {
	const float SHOT_SPEED = 300f;

	private SkeletonAnimation anim;
	private int life = 40;
	private float timeShoot = 2;
	private float timeFall;

	public void Start() {
		anim = this.New<SkeletonAnimation>("anim", transform, Vector3.zero);
		anim.skeletonDataAsset = SpineData.Instance.dataEnnemi2;
		anim.Initialize();
		anim.state.SetAnimation("walk", true);
	}

	public void Update() {
		if (GameManager.Instance.Status != GameManager.RUNNING) return;
		// Beaten, it falls for a second before it goes.
		if (life <= 0) {
			timeFall += Time.deltaTime;
			transform.localPosition = transform.localPosition + new Vector3(0, -200 * Time.deltaTime, 0);
			if (timeFall >= 1) Destroy(gameObject);
			return;
		}
		Pompier p = GameManager.Instance.Player1;
		Vector3 d = p.transform.localPosition - transform.localPosition;
		if (Common.Absi(d.x) < 60 && Common.Absi(d.y) < 60) {
			p.laMort();
		}
		timeShoot -= Time.deltaTime;
		if (timeShoot <= 0) {
			timeShoot = 2;
			LevelLoader.add_Projectile2(transform.localPosition, d.normalized * SHOT_SPEED);
		}
	}

	public override void OnGoutteHit(Goutte goutte) {
		if (life > 0) {
			life--;
			if (life == 0) Die();
		}
		goutte.ruisselle();
	}

	public override void Die() {
		anim.state.SetAnimation("hurt", true);
		GameManager.GiveBonus(transform.position, Config.bonuses.boss);
		VarsManager.setSecret(TagID);
	}
}
