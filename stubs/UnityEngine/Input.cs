// Stand-in for Unity's input: the program that runs the frames sets it through Engine.
namespace UnityEngine
{
	public enum KeyCode { Mouse0, Mouse1, Space, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mouse; } }
		public static int touchCount { get { return Engine.touches.Length; } }

		public static Touch GetTouch (int index) { return Engine.touches [index]; }
		public static bool GetKeyUp (KeyCode key) { return Engine.keysUp.Contains (key); }
	}
}
