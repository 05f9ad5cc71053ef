/*
 * Hidden logo sequence: eight clicks, then five seconds without a click, cycle the game mode 1, 2,
 * 4; four more clicks and another wait set masterOfTheKeys.
 */
using UnityEngine;

public class LogoFireman : MonoBehaviour {
	private const int COUNT1 = 8;
	private const int COUNT2 = 12;
	private const float WAIT = 5;

	private int mCount;
	private float mTime;

	public void Start () {
		mTime = 0;
		mCount = 0;
	}

	public void OnEnable(){
		mTime = 0;
		mCount = 0;
	}

	public void OnDisable(){
		mTime = 0;
		mCount = 0;
	}

	/// <summary>
	/// Time accumulates only while the click count is exactly 8 or 12; each click resets it, and
	/// the increment after firing stops a repeat.
	/// </summary>
	public void Update () {
		if(mCount == COUNT1){
			mTime += Time.deltaTime;
			if(mTime >= WAIT){
				if(VarsManager.GameMode == 1) VarsManager.GameMode = 2;
				else if(VarsManager.GameMode == 2) VarsManager.GameMode = 4;
				else if(VarsManager.GameMode == 4) VarsManager.GameMode = 1;
				Sounds.snd_mob2_kill.Play();
				MenusManager.Instance.ShowBando("LevelSelector_02_Post-it0", "Yeah Baby !", true);
				MenusManager.Instance.SetGameModeLogo();
				mCount++;
			}
		}else if(mCount == COUNT2){
			mTime += Time.deltaTime;
			if(mTime >= WAIT){
				VarsManager.Instance.masterOfTheKeys = true;
				Sounds.snd_mob2_kill.Play();
				MenusManager.Instance.ShowBando("LevelSelector_02_Post-it0", "Easy Baby !", true);
				mCount++;
			}
		}
	}

	public void OnClick() {
		Sounds.snd_ig_teleport.Play();
		mTime = 0;
		mCount++;
	}
}
