/*
 * Lowers _RimPower by one while the cursor is over the button and restores it on exit. A click
 * toggles pause on the parent's GameState.
 */
using UnityEngine;

public class PlayPauseOver : MonoBehaviour {

	public float rim;
	private float _rim;

	void Start () {
		_rim = GetComponent<Renderer> ().material.GetFloat ("_RimPower");
		rim = _rim - 1.0f;
	}

	void OnMouseEnter(){
		GetComponent<Renderer> ().material.SetFloat("_RimPower",rim);
	}

	void OnMouseExit(){		
		GetComponent<Renderer> ().material.SetFloat("_RimPower",_rim);

	}
	void OnMouseUpAsButton(){
		transform.parent.gameObject.GetComponent<GameState> ().TogglePause ();
	}
}
