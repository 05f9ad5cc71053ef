/*
 * Level exit marker. setSprite picks Exit2 or Exit3 for worlds 2 and 3 and Exit1 for any other
 * world. Update hides it outside the camera zone; when it is visible and the player is within 20
 * units on both axes, it calls finishLevel.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
	
	public UISprite sprite;
	
	private float dist;
	
	public void setSprite(){
			
		if(VarsManager.Instance.worldToLoad == 2){
			sprite.spriteName = "Exit2";
		} else if(VarsManager.Instance.worldToLoad == 3){
			sprite.spriteName = "Exit3";
		}else{
			sprite.spriteName = "Exit1";
		}
	}
	
	public void Update()
	{
		if(GameManager.Instance.Status != GameManager.RUNNING){
			return;
		}
		
		Vector3 me = transform.position;
		Vector3 cam = GameManager.mainCamera.transform.position;
		if(Mathf.Abs(me.x - cam.x)>GameManager.tailleZoneX || Mathf.Abs(me.y-cam.y)>GameManager.tailleZoneY)
		{	
			sprite.enabled=	false;										
		}
		else
		{
			sprite.enabled = true;						
			// collision
			me = transform.localPosition;
			Vector3 them = GameManager.Instance.Player1.transform.localPosition;
			// Nothing here prevents finishLevel from being called again on later frames while
			// Status stays RUNNING.
			if(Mathf.Abs(me.x - them.x) < 20 && Mathf.Abs(me.y - them.y) < 20)
			{
				GameManager.Instance.finishLevel ();
			}
		}
	}
}
