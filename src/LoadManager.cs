/*
 * Starts an async scene load chosen by VarsManager flags, the game before the menu, and meanwhile
 * spins casque at 180 degrees per second.
 */
using UnityEngine;

public class LoadManager : MonoBehaviour {
	public Transform casque;
	private float mR;
	public void Start () {
		if(VarsManager.Instance.loadGame){
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("ScenePlay3");
		}else if(VarsManager.Instance.loadMenu){
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("SceneMenus");
		}
	}
	public void Update () {
		mR -= 180 * Time.deltaTime;
		if(mR < -360) mR += 360;
		casque.localEulerAngles = new Vector3(0,0,mR);
	}
}
