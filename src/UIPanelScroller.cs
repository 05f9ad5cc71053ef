/*
 * Drags child vertically with the mouse after a press that starts on this object's collider,
 * clamping its local y between 250 and -250 plus its scaled height.
 */
using UnityEngine;

public class UIPanelScroller : MonoBehaviour {
	
	public GameObject child;
	
	private bool hook;
	private float lastY;
	
	public void Update(){
		if (Input.GetMouseButton(0)){
			if (hook){
				float newY = Input.mousePosition.y;
				child.transform.localPosition += new Vector3(0.0f, newY-lastY,0.0f);
				
				// For example, a child 1000 tall at scale 1 may sit between 250 and 750; when the
				// height is under 500, the lower clamp runs last and pins it at 250.
				Bounds pBounds = NGUIMath.CalculateRelativeWidgetBounds(child.transform);
				float trueY = pBounds.size.y * child.transform.localScale.y;
				if (child.transform.localPosition.y > -250.0f+trueY){
					child.transform.localPosition = new Vector3(child.transform.localPosition.x, -250.0f+trueY, child.transform.localPosition.z);
				}
				if (child.transform.localPosition.y < 250.0f){
					child.transform.localPosition = new Vector3(child.transform.localPosition.x, 250.0f, child.transform.localPosition.z);
				}
				lastY = newY;
			}
			else{
				// Before hooking, a ray from the object named Camera must hit this object's
				// collider. The first hooked frame only records the mouse y, so dragging starts on
				// the next frame.
				Camera currentCamera = GameObject.Find("Camera").GetComponent<Camera>() ;
				Ray raycastCamera = currentCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(raycastCamera, out hit)) {
					if (hit.collider.gameObject == gameObject){
						lastY = Input.mousePosition.y;
						hook = true;
					}
				}
			}
		}
		else{
			hook = false;
		}
		
	}
}
