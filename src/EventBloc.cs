/*
 * Decor block drawn as the "comp" sprite that opens a talk bubble. While the game runs, it hides
 * outside the camera zone and tracks with hit whether the player is within 50 units on both axes.
 * On each change of that state it calls OnEnterTrigger or OnLeaveTrigger once. While the player
 * stays inside, it asks Talky to show eventID at its position on every frame.
 */
using UnityEngine;

public class EventBloc : Decor
{
	/// <summary>
	/// Identifier passed to Talky.showTalky while the player is inside the box.
	/// </summary>
	public int eventID;
	
	private int target;
	
	// constants
	const int TRIGGER_NONE = 0;
	const int TRIGGER_SWITCH_ON = 1;
	const int TRIGGER_SWITCH_OFF = 2;
	const int TRIGGER_TOGGLE = 3;
	// variables
	private bool hit;
		
	public void Start()
	{
		sprite.atlas = GameManager.getAtlas (-1);		
		sprite.spriteName = "comp";
		sprite.depth = 500;
	}
	
	public void Update()
	{	
		if(GameManager.Instance.Status != GameManager.RUNNING){
			return;		
		}
		
		Transform mainCam	= GameManager.mainCamera.transform;
		if(Mathf.Abs(transform.position.x - mainCam.position.x) > GameManager.tailleZoneX ||
			Mathf.Abs(transform.position.y - mainCam.position.y) > GameManager.tailleZoneY )	{
			sprite.enabled=false;			
			return ;
		}
		sprite.enabled=true;

		
		Pompier pompier = GameManager.Instance.Player1;
		Vector3 me = transform.localPosition;
		Vector3 them = pompier.transform.localPosition;
		
		if(Mathf.Abs(me.x - them.x) < 50 && Mathf.Abs(me.y - them.y) < 50)
		{
			if(!hit) {
				hit = true;
				OnEnterTrigger(pompier.gameObject);
			}
			
		}
		else if (hit) {
			hit = false;
			OnLeaveTrigger(pompier.gameObject);
		}
		
		if(hit){	
			GameManager.Instance.mTalky.GetComponent<Talky> ().showTalky (transform.position, eventID);
		}
	}
 
	public void OnEnterTrigger(GameObject tg)
	{
	}

	public void OnLeaveTrigger(GameObject tg)
	{	
	}
}
