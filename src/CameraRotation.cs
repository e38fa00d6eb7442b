using UnityEngine;


public class CameraRotation : MonoBehaviour{

	public Camera attCamera;
	/// <summary>
	/// Finger gap from the previous two-finger frame. On a gesture's first frame it still holds the
	/// last gesture's value.
	/// </summary>
	private float lastf0f1Dist;


	public float zoomSpeed = 5f;
	public float rotateSpeed = 100f;

	void Update() {
		
		//Touch Input
		
		#region Zoom and Pan
		if(Input.touchCount == 2) { //Both fingers are down

			Touch touch0 = Input.GetTouch(0);
			Touch touch1 = Input.GetTouch(1);
			
			Vector3 f0Pos = new Vector3(touch0.position.x, touch0.position.y, 0f);
			Vector3 f1Pos = new Vector3(touch1.position.x, touch1.position.y, 0f);
			
			Vector3 f0Delta = new Vector3(touch0.deltaPosition.x, touch0.deltaPosition.y, 0f);
			Vector3 f1Delta = new Vector3(touch1.deltaPosition.x, touch1.deltaPosition.y, 0f);
			
			float f0f1Dist = Vector3.Distance(touch0.position, touch1.position);

			if( touch0.phase==TouchPhase.Moved && touch1.phase == TouchPhase.Moved){
				Vector3 f0FingerVector = f0Delta.normalized;
				Vector3 f1FingerVector = f1Delta.normalized;
				float fingerDot = Vector3.Dot(f0FingerVector, f1FingerVector);
				// A dot below -0.7 means the directions are more than about 134 degrees apart.
				if(fingerDot < -.7f) { //Both fingers moving in roughly opposite directions

					float distDelta = f0f1Dist - lastf0f1Dist;				
					// Gap changes of 10 pixels or less per frame are ignored, which suppresses
					// jitter.
					if(Mathf.Abs(distDelta) > 10) { //The distance between the fingers must change noticeably
						float fov = attCamera.fieldOfView;
						if(lastf0f1Dist > f0f1Dist){ //They're moving towards each other
							// Pinching widens the field of view (zoom out) by zoomSpeed per frame.
							// The result is clamped to 15..60.
							fov += zoomSpeed;
						}
						else if(lastf0f1Dist < f0f1Dist){ //They're moving away from each other
							fov -= zoomSpeed;
						}
						if(fov < 15) { //When zooming in...
							fov = 15;
						} else if(fov > 60) { //When zooming out...
							fov = 60;
						}
						attCamera.fieldOfView = fov;
					}
					
					if(f0Delta.magnitude > 2 && f1Delta.magnitude > 2) { //Both fingers are moving a healthy amount
						//We want to pan left or right, whichever is parallel to the drag direction. This means calculating the cross product of the drag with the view direction.
						//That calculation requires that we have a vector for the up, the drag, and the view direction
						Vector3 fingers = (f1Pos-f0Pos).normalized; //Direction from the first finger to the second
						// up lies in the screen plane, perpendicular to the finger line. viewdir
						// is then along ±z, so its z only supplies the sign.
						Vector3 up = Vector3.Cross(fingers, Vector3.forward);
						Vector3 viewdir = Vector3.Cross(fingers, up);
						
						float dragMag = (f0Delta.magnitude + f1Delta.magnitude)/2;
						float angle = 0;
						// Rotates only when the first finger moves mostly along up (dot above
						// 0.7). Other drags leave angle at 0.
						if(Vector3.Dot(f0FingerVector, up) > .7f) { //Up
							angle = -viewdir.z * dragMag * Time.deltaTime;
						} else if(Vector3.Dot(f0FingerVector, up) < -.7f) { //Down
							angle = viewdir.z * dragMag * Time.deltaTime;
						}
						// Yaws around world up, e.g. drag 10, deltaTime 0.02 and rotateSpeed 100
						// give 20 degrees.
						transform.Rotate(Vector3.up * angle * rotateSpeed, Space.World);
					}
				}
			}
			
			// Updated on every two-finger frame, even without movement, so the next distDelta
			// covers a single frame.
			lastf0f1Dist = f0f1Dist;
		}
		#endregion
	}
	

}
