using UnityEngine;

/// <summary>
/// The hint bubble: shown by an EventBloc that asks each frame, hidden when none asks.
/// </summary>
public class Talky : MonoBehaviour {
	public GameObject bubble;
	public UILabel label;
	private bool asked;

	public void setTalky() {
		transform.parent = GameManager.Instance.panelGame.transform;
		transform.localScale = Vector3.one;
		gameObject.name = "talky";
		bubble.SetActive(false);
	}

	public void showTalky(Vector3 position, int eventID) {
		asked = true;
		label.text = TextManager.Get("talky_" + eventID);
		transform.position = position;
		transform.localPosition = transform.localPosition + new Vector3(0, 80, 0);
		bubble.SetActive(true);
	}

	/// <summary>
	/// An ask counts for this frame and the next, so the order of the updates doesn't matter.
	/// </summary>
	public void Update() {
		if (!asked) {
			bubble.SetActive(false);
		}
		asked = false;
	}
}
