using UnityEngine;

/// <summary>
/// Shows the last printed message on screen.
/// </summary>
public class ScreenPrinter : MonoBehaviour {

	static string message = "";

	public static void Print (string text) {
		message = text;
	}

	void OnGUI () {
		GUI.Label (new Rect (10, 10, Screen.width, 30), message);
	}
}
