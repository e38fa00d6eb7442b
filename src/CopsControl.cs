using UnityEngine;

/// <summary>
/// A cop's state: 0 stopped, 1 chasing. Each change is handed on to its movement, as PeopleControl
/// does, and a chasing cop that touches the walker catches it.
/// </summary>
public class CopsControl : MonoBehaviour {

	public int state;
	public PeopleMovement PM;
	public Animator animator;

	private int lastState;

	void Update () {
		if (state != lastState) {
			lastState = state;
			PM.state = state;
			if (state == 1)
				animator.SetInteger ("AnimState", state);
		}
	}

	void OnTriggerEnter (Collider other) {
		if (state == 1 && other.gameObject.name == "People") {
			other.gameObject.GetComponent<PeopleControl> ().state = 4;
		}
	}
}
