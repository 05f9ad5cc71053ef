using UnityEngine;

/// <summary>
/// A water drop. It flies and falls for a short life, hits the first enemy or switch it reaches that takes it,
/// runs down from there, and ends on a wall.
/// </summary>
public class Goutte : BaseSpawnable {
	const float GRAVITY = 2f;
	const float LIFE = 0.6f;
	const float HIT = 40f;

	/// <summary>
	/// In world units per second.
	/// </summary>
	public Vector2 vel;
	public float scale;
	private float life;
	private bool spent;
	private bool hitWall;

	public void setGoutte(float vx, float vy, float scale) {
		vel = new Vector2(vx, vy);
		this.scale = scale;
		life = LIFE;
		spent = false;
		hitWall = false;
		if (GetComponent<BoxCollider>() == null) {
			BoxCollider box = gameObject.AddComponent<BoxCollider>();
			box.isTrigger = true;
		}
		GetComponent<BoxCollider>().size = new Vector3(8 * scale, 8 * scale, 8);
	}

	/// <summary>
	/// Public: Pompier.addGoutte calls it to advance a new drop.
	/// </summary>
	public void Update() {
		if (GameManager.Instance.Status != GameManager.RUNNING || Deleted) return;
		float dt = Time.deltaTime;
		life -= dt;
		if (life <= 0 || hitWall) {
			Deleted = true;
			return;
		}
		if (!spent) vel.y -= GRAVITY * dt;
		transform.position = transform.position + new Vector3(vel.x, vel.y, 0) * dt;
		if (spent) return;
		Vector3 p = transform.localPosition;
		ListOf<BaseEntity> e = GameManager.activeEnnemies;
		for (int i = 0; i < e.Count; i++) {
			BaseEntity en = e[i];
			if (en != null && Mathf.Abs(en.transform.localPosition.x - p.x) < HIT && Mathf.Abs(en.transform.localPosition.y - p.y) < HIT) {
				// The enemy that takes the hit calls ruisselle, after which the drop hits nothing more;
				// one that doesn't, such as ashes, lets the scan go on.
				en.OnGoutteHit(this);
				if (spent) return;
			}
		}
		ListOf<BlocSwitch> s = GameManager.switches;
		for (int i = 0; i < s.Count; i++) {
			if (s[i] != null && Mathf.Abs(s[i].transform.localPosition.x - p.x) < 30 && Mathf.Abs(s[i].transform.localPosition.y - p.y) < 30) {
				s[i].Toggle();
				ruisselle();
				return;
			}
		}
	}

	/// <summary>
	/// The drop hits nothing more and runs straight down until its life ends.
	/// </summary>
	public void ruisselle() {
		spent = true;
		vel = new Vector2(0, -0.5f);
	}

	public void OnTriggerEnter(Collider c) {
		hitWall = true;
	}
}
