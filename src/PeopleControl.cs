using UnityEngine;

/// <summary>
/// The walker's state: 0 stopped, 1 walking, 4 caught. Each change is handed on to its movement.
/// </summary>
public class PeopleControl : MonoBehaviour {

	public int state;
	public Animator animator;

	private PeopleMovement PM;
	private int lastState;

	void Start () {
		PM = GetComponent<PeopleMovement> ();
	}

	void Update () {
		if (state != lastState) {
			lastState = state;
			PM.state = state;
			// A win sets its own animation (5), so only walking and caught are played from here.
			if (state == 1 || state == 4)
				animator.SetInteger ("AnimState", state);
		}
	}
}
