using UnityEngine;

/// <summary>
/// A bubble that pops after enough drops, gives its bonus and is never placed again.
/// </summary>
public class BubbleBlast : BaseEntity {
	private UISprite sprite;
	private int life = 10;

	public void Start() {
		sprite = this.New<UISprite>("sprite", transform, Vector3.zero);
		sprite.transform.localScale = new Vector3(80, 80, 1);
		sprite.atlas = GameManager.getAtlas(-1);
		sprite.spriteName = "Bubble";
	}

	public override void OnGoutteHit(Goutte goutte) {
		if (life > 0) {
			life--;
			if (life == 0) Die();
		}
		goutte.ruisselle();
	}

	public override void Die() {
		GameManager.GiveBonus(transform.position, Config.bonuses.bubble);
		VarsManager.setSecret(TagID);
		Destroy(gameObject);
	}
}
