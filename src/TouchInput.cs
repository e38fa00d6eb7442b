/*
 * Sorts a single touch into a swipe direction or a tap and prints the result through
 * ScreenPrinter.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour
{
	Vector2 previous = new Vector2();
	Vector2 current = new Vector2();
	float touchDelta=0.0f;
	public float iComfort=1.0f;

	
	// Update is called once per frame
	void Update ()
	{
		if(Input.touchCount==1){
			if(Input.GetTouch(0).phase==TouchPhase.Began){
				// previous is set only here, so every Moved frame measures from where the touch
				// began and prints again while the drag stays past iComfort.
				previous = Input.GetTouch(0).position;
				touchDelta = 0.0f;
			}
			if(Input.GetTouch(0).phase==TouchPhase.Moved){
				current = Input.GetTouch(0).position;
				// The drag along its longer axis: right or up is positive, left or down negative.
				touchDelta = Mathf.Abs( current.x - previous.x) > Mathf.Abs ( current.y - previous.y) ? current.x - previous.x : current.y - previous.y;
				// For example, moving from (100,100) to (130,110) gives an x change of 30 and a y
				// change of 10, so touchDelta is 30. That exceeds iComfort 1, so DERECHA is
				// printed.
				if(Mathf.Abs(touchDelta)> iComfort){
					if(touchDelta<0.0f){
						if( Mathf.Abs( current.x - previous.x) > Mathf.Abs ( current.y - previous.y)){
							ScreenPrinter.Print("IZQUIERDA");
						}
						else{
							ScreenPrinter.Print("ABAJO");
						}
					}
					else{
						if( Mathf.Abs( current.x - previous.x) > Mathf.Abs ( current.y - previous.y) ){
							ScreenPrinter.Print("DERECHA");
						}
						else{
							ScreenPrinter.Print("ARRIBA");
						}
					}
				}
			}
			// A touch with no Moved frame keeps touchDelta at 0 from Began and counts as a tap.
			if(Input.GetTouch(0).phase==TouchPhase.Ended && Mathf.Abs(touchDelta)<iComfort) {
				ScreenPrinter.Print("TAP");
			}	
				
		}
	}
}
