using UnityEngine;

public class ArrowScale : MonoBehaviour
{

	public float maxScale;		// Maxima escala que tendrá el cubo.
	/// <summary>
	/// Grows at rateScale per second up to maxScale, holds 0.35 s, then shrinks back.
	/// </summary>
	private int state = 0;		// Estado:  0. Sin hacer nada,  1. Creciendo,   2. Esperando,   3. Decreciendo
	public float rateScale;
	private float tiempo=0;		

	void Update(){
		if( state == 1 ){
			transform.localScale += new Vector3(rateScale,rateScale,rateScale)*Time.deltaTime;
			if( transform.localScale.x >= maxScale ){
				transform.localScale = new Vector3( maxScale, maxScale, maxScale );
				state = 2;		
			}		
		}
		else if(state == 2 ){
			tiempo += Time.deltaTime;
			if(tiempo>=0.35f){
				state=3;
				tiempo=0;	
			}		
		}
		else if( state == 3 ){

			transform.localScale -= new Vector3(rateScale,rateScale,rateScale)*Time.deltaTime;
			// Assumes the rest scale is 1, so shrinking clamps there.
			if( transform.localScale.x <= 1 ){
				transform.localScale = new Vector3( 1, 1, 1 );
				state = 0;
			}
		}
	}
	
	// Esta función se ejecuta cuando el cursor pasa por encima del cubo.
	void OnMouseEnter(){
		// Hovering again mid-animation restarts growth from the current scale.
		state = 1;		// Activamos la escala.
	}
}
