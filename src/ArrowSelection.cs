/*
 * When a mouse button is released, casts a ray through the cursor against mask and turns the arrow
 * that was hit: left button clockwise, right button anticlockwise.
 */
using UnityEngine;

public class ArrowSelection : MonoBehaviour {
	public LayerMask mask;
	
	void Update () {
		if(Input.GetKeyUp (KeyCode.Mouse0)) {
			
			RaycastHit hit;
			if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, Mathf.Infinity, mask)) {
				
				// The collider belongs to a child, so the ArrowRotation is read from its parent.
				hit.transform.parent.gameObject.GetComponent<ArrowRotation>().ClockWiseRot();
				
			}
		}
		else if(Input.GetKeyUp (KeyCode.Mouse1)) {
			
			RaycastHit hit;
			if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, Mathf.Infinity, mask)) {
				
				hit.transform.parent.gameObject.GetComponent<ArrowRotation>().AntiClockWiseRot();
				
			}
		}
	}
}
