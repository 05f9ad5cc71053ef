using UnityEngine;

/// <summary>
/// A pooled object: once Deleted it is out of play (inactive) and its factory can hand it out again.
/// </summary>
public class BaseSpawnable : MonoBehaviour {
	private bool deleted;

	public bool Deleted {
		get { return deleted; }
		set {
			deleted = value;
			gameObject.SetActive(!value);
		}
	}
}
