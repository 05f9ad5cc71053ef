using UnityEngine;

/// <summary>
/// Base of everything the water can hit. BaseType 1 is a fire (Ennemi1).
/// </summary>
public class BaseEntity : MonoBehaviour {
	public int TagID;

	public virtual int BaseType {
		get { return 0; }
	}

	public virtual void Die() {
	}

	public virtual void OnGoutteHit(Goutte goutte) {
	}

	/// <summary>
	/// Called once the whole level, walls included, is placed.
	/// </summary>
	public virtual void OnActivate() {
	}
}
