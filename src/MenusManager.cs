using UnityEngine;

/// <summary>
/// The menus scene's manager: the banner and the game mode's logo.
/// </summary>
public class MenusManager : MonoBehaviour {
	public static MenusManager Instance;
	const float BANDO_TIME = 3f;

	public UISprite bando;
	public UILabel bandoLabel;
	public UISprite logoGameMode;
	private float timeBando;

	public void Awake() {
		Instance = this;
	}

	public void Start() {
		bando.gameObject.SetActive(false);
		SetGameModeLogo();
	}

	/// <summary>
	/// Shows the banner with that sprite and text; autoHide hides it after a few seconds.
	/// </summary>
	public void ShowBando(string spriteName, string text, bool autoHide) {
		bando.spriteName = spriteName;
		bandoLabel.text = text;
		bando.gameObject.SetActive(true);
		timeBando = autoHide ? BANDO_TIME : 0;
	}

	public void SetGameModeLogo() {
		logoGameMode.spriteName = "GameMode" + VarsManager.GameMode;
	}

	public void Update() {
		if (timeBando > 0) {
			timeBando -= Time.deltaTime;
			if (timeBando <= 0) bando.gameObject.SetActive(false);
		}
	}
}
