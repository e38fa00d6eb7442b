// The frame of the Unity stand-in, the one part that is not Unity's API: scenes built in code, the
// input of a frame, and the frame itself calling the behaviours' messages by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Vector3 mouse;
		public static Touch[] touches = new Touch[0];
		public static readonly List<KeyCode> keysUp = new List<KeyCode> ();
		internal static int frameCount;
		public static readonly List<GameObject> objects = new List<GameObject> ();

		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		internal static int next = -1;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float time;
		}

		static readonly List<Routine> routines = new List<Routine> ();
		static readonly HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>> ();
		static Dictionary<BoxCollider, Vector3> places = new Dictionary<BoxCollider, Vector3> ();
		static BoxCollider hovered;
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo> ();

		// Scenes get their build index in the order they are added.
		public static void AddScene (string name, Action build) { scenes.Add (new KeyValuePair<string, Action> (name, build)); }

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / Time.deltaTime); i > 0; i--)
				Frame ();
		}

		public static void Frame ()
		{
			foreach (MonoBehaviour b in Behaviours ())
				if (!b.started) {
					b.started = true;
					Send (b, "Start");
				}
			Mouse ();
			Triggers ();
			foreach (MonoBehaviour b in Behaviours ())
				if (b.enabled)
					Send (b, "Update");
			routines.RemoveAll (r => r.owner.gameObject.gone);
			foreach (Routine r in routines.ToList ())
				if (frameCount >= r.frame && Time.time >= r.time)
					Step (r);
			GUI.color = new Color (1, 1, 1, 1);
			GUI.labels.Clear ();
			foreach (MonoBehaviour b in Behaviours ())
				if (b.enabled)
					Send (b, "OnGUI");
			objects.RemoveAll (go => go.gone);
			keysUp.Clear ();
			touches = new Touch[0];
			frameCount++;
			if (next >= 0)
				Load ();
		}

		// Every object goes, the scene is built, and its behaviours hear which level was loaded.
		static void Load ()
		{
			int index = next;
			next = -1;
			objects.Clear ();
			routines.Clear ();
			touching.Clear ();
			places.Clear ();
			hovered = null;
			Application.loadedLevel = index;
			scenes [index].Value ();
			foreach (MonoBehaviour b in Behaviours ())
				Send (b, "OnLevelWasLoaded", index);
		}

		internal static List<GameObject> Live () { return objects.FindAll (go => !go.gone); }

		internal static List<BoxCollider> Boxes () { return Live ().SelectMany (go => go.components.OfType<BoxCollider> ()).ToList (); }

		static List<MonoBehaviour> Behaviours () { return Live ().SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList (); }

		// The nearest box under the mouse hears OnMouseEnter, OnMouseExit and, on a left release,
		// OnMouseUpAsButton.
		static void Mouse ()
		{
			Camera camera = Camera.main;
			RaycastHit hit;
			BoxCollider over = null;
			if (camera != null && Physics.Raycast (camera.ScreenPointToRay (Input.mousePosition), out hit, Mathf.Infinity, -1))
				over = (BoxCollider)hit.collider;
			if (over != hovered) {
				if (hovered != null)
					SendAll (hovered.gameObject, "OnMouseExit");
				if (over != null)
					SendAll (over.gameObject, "OnMouseEnter");
				hovered = over;
			}
			if (over != null && Input.GetKeyUp (KeyCode.Mouse0))
				SendAll (over.gameObject, "OnMouseUpAsButton");
		}

		// OnTriggerEnter the first frame two boxes overlap, one of them a trigger, then OnTriggerStay
		// while either of them moves: a body at rest sleeps, as in Unity.
		static void Triggers ()
		{
			List<BoxCollider> boxes = Boxes ();
			Dictionary<BoxCollider, Vector3> now = boxes.ToDictionary (box => box, box => box.min);
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes [i], b = boxes [j];
					Tuple<BoxCollider, BoxCollider> pair = Tuple.Create (a, b);
					if (!(a.isTrigger || b.isTrigger) || !a.Overlaps (b)) {
						touching.Remove (pair);
						continue;
					}
					string message = touching.Add (pair) ? "OnTriggerEnter" : Moved (a, now) || Moved (b, now) ? "OnTriggerStay" : null;
					if (message != null) {
						SendAll (a.gameObject, message, b);
						SendAll (b.gameObject, message, a);
					}
				}
			places = now;
		}

		static bool Moved (BoxCollider box, Dictionary<BoxCollider, Vector3> now)
		{
			Vector3 place;
			return !places.TryGetValue (box, out place) || place != now [box];
		}

		// A coroutine runs at once to its first yield; WaitForSeconds resumes it by Time.time,
		// anything else in the next frame.
		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			Step (new Routine { owner = owner, body = body });
		}

		static void Step (Routine routine)
		{
			routines.Remove (routine);
			if (!routine.body.MoveNext ())
				return;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frameCount + 1;
			routine.time = wait == null ? 0 : Time.time + wait.seconds;
			routines.Add (routine);
		}

		internal static MethodInfo Method (Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create (type, name);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method))
				methods [key] = method = type.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method;
		}

		internal static void Send (Component target, string message, params object[] args)
		{
			MethodInfo method = Method (target.GetType (), message);
			if (method != null)
				method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : args, null);
		}

		static void SendAll (GameObject go, string message, params object[] args)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ())
				Send (b, message, args);
		}
	}
}
