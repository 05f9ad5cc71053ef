/*
 * isTouch turns true on any trigger entry or stay, and false on any exit until the next stay.
 */
using UnityEngine;

public class FootCollider : MonoBehaviour
{	
	public bool isTouch;
	
	public void OnTriggerEnter (Collider c) {				
		isTouch = true;						
	}
	
	
	
	public void OnTriggerStay (Collider c) {						
		isTouch = true;	
	}
	
	public void OnTriggerExit (Collider c) {						
		isTouch = false;				
	}
}
