/*
 * Pans the camera with a one-finger drag along its own local axes. It then keeps x and z inside a
 * box around the start point and pins the height at 10.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	public float boundsX;
	public float boundsZ;
	public float initX;
	public float initZ;

	public Vector3 centerInit = new Vector3 (0, 0, 0);
	
	private Vector3 dragOrigin;
	public float dragSpeed = 2;

	void Start(){
		// The box centre is initX and initZ shifted by centerInit; for example, initX 0,
		// centerInit.x 5 and boundsX 3 keep x between 2 and 8.
		initX += centerInit.x;
		initZ += centerInit.z;
	}
	
	void Update() {
		// With no touch or with several touches, the camera is neither moved nor clamped this
		// frame.
		if (Input.touchCount != 1) {
			return;
		}
		
		if (Input.GetTouch(0).phase == TouchPhase.Began) {
			
			dragOrigin = Input.GetTouch (0).position;
		}
		
		if (Input.GetTouch (0).phase == TouchPhase.Moved) {
			Vector3 pos = Camera.main.ScreenToViewportPoint( Input.mousePosition - dragOrigin);
			Vector3 move = new Vector3( pos.x * dragSpeed, 0,pos.y * dragSpeed );
			
			// Negated, so a drag to the right moves the camera toward its local negative x.
			transform.Translate( -move, Space.Self);  
		}

		Vector3 newPoss = new Vector3 ();
		if (transform.position.x > initX + boundsX) {
			newPoss= transform.position;
			newPoss.x=initX + boundsX;
			transform.position=newPoss;
		}

		if (transform.position.x < initX - boundsX) {
			newPoss= transform.position;
			newPoss.x=initX - boundsX;
			transform.position=newPoss;
		}
		if (transform.position.z > initZ + boundsZ) {
			newPoss= transform.position;
			newPoss.z=initZ + boundsZ;
			transform.position=newPoss;
		}
		if (transform.position.z < initZ - boundsZ) {
			newPoss= transform.position;
			newPoss.z=initZ - boundsZ;
			transform.position=newPoss;
		}
		// The height is set after the clamps and overrides any y change from the translate.
		newPoss = transform.position;
		newPoss.y = 10;
		transform.position = newPoss;
	}
}
