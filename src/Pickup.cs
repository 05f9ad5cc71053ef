using UnityEngine;

/// <summary>
/// A coin or tank. Placed by the level (isStatic) it stays put; thrown by GiveBonus it falls and
/// lands. Player1 takes it on touch.
/// </summary>
public class Pickup : BaseSpawnable {
	public bool isStatic;
	public int value;

	public void setPickup(float vx, float vy, int value, string spriteName) {
		this.value = value;
		isStatic = false;
		if (GetComponent<Rigidbody>() == null) {
			gameObject.AddComponent<Rigidbody>();
			BoxCollider box = gameObject.AddComponent<BoxCollider>();
			box.size = new Vector3(24, 24, 24);
			UISprite sprite = this.New<UISprite>("sprite", transform, Vector3.zero);
			sprite.transform.localScale = new Vector3(30, 30, 1);
			sprite.atlas = GameManager.getAtlas(-1);
			sprite.spriteName = spriteName;
		}
		GetComponent<Rigidbody>().velocity = new Vector3(vx, vy, 0);
	}

	public void Update() {
		if (GameManager.Instance.Status != GameManager.RUNNING || Deleted) return;
		Rigidbody body = GetComponent<Rigidbody>();
		body.useGravity = !isStatic;
		if (isStatic) body.velocity = Vector3.zero;
		Pompier p = GameManager.Instance.Player1;
		if (Mathf.Abs(transform.localPosition.x - p.transform.localPosition.x) < 40 && Mathf.Abs(transform.localPosition.y - p.transform.localPosition.y) < 40) {
			if (take(p)) Deleted = true;
		}
	}

	/// <summary>
	/// Returns true when Player1 took it.
	/// </summary>
	protected virtual bool take(Pompier p) {
		return false;
	}

	/// <summary>
	/// Any contact stops the sideways slide, so a thrown pickup lands and stays.
	/// </summary>
	public void OnCollisionStay(Collision c) {
		Rigidbody body = GetComponent<Rigidbody>();
		body.velocity = new Vector3(0, body.velocity.y, 0);
	}
}
