// Stand-in for Unity's objects, components, behaviours and transforms: only the members the game,
// the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A destroyed object does not compare equal to null here, unlike Unity's overloaded ==.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }

		// A destroyed object goes, with its children, at the end of the frame.
		public static void Destroy (Object obj)
		{
			// Only a GameObject is marked; destroying a component does nothing in this stub,
			// whereas Unity removes the component.
			GameObject go = obj as GameObject;
			if (go != null)
				go.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}

		internal bool gone { get { return destroyed || transform.parent != null && transform.parent.gameObject.gone; } }

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			Engine.Send (component, "Awake");
			return component;
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component component in components)
				if (component is T)
					return component as T;
			return null;
		}

		public static GameObject Find (string name) { return Engine.Live ().Find (go => go.name == name); }
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.Live ().Find (go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.Live ().FindAll (go => go.tag == tag).ToArray (); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (this, routine); }

		public void StartCoroutine (string methodName)
		{
			StartCoroutine ((IEnumerator)Engine.Method (GetType (), methodName).Invoke (this, null));
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum Space { World, Self }

	// A child follows its parent's position and heading; its world angles are the parent's plus its
	// own, kept in 0..360.
	public class Transform : Component
	{
		/// <summary>
		/// Assigning this field keeps localPosition, so the world position shifts with the new
		/// parent; Unity's parent setter keeps the world position instead.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		Vector3 localEulerAngles;

		public Vector3 position {
			// The parent's scale is not applied, unlike Unity, where a child's local offset is
			// scaled by its parent's scale.
			get { return parent == null ? localPosition : parent.position + Turn (parent.eulerAngles, localPosition, false); }
			set { localPosition = parent == null ? value : Turn (parent.eulerAngles, value - parent.position, true); }
		}

		public Vector3 eulerAngles {
			get { return Wrap (parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles); }
			set { localEulerAngles = Wrap (parent == null ? value : value - parent.eulerAngles); }
		}

		public Vector3 forward { get { return Turn (eulerAngles, Vector3.forward, false); } }

		public void Translate (Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? Turn (eulerAngles, translation, false) : translation;
		}

		// Angles add up: exact for turns about one axis, which is all the game makes.
		public void Rotate (Vector3 eulers, Space relativeTo) { eulerAngles += eulers; }

		public void Rotate (float x, float y, float z) { eulerAngles += new Vector3 (x, y, z); }

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			double degrees = 180 / Math.PI;
			eulerAngles = new Vector3 ((float)(-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * degrees), (float)(Math.Atan2 (d.x, d.z) * degrees), 0);
		}

		static Vector3 Wrap (Vector3 e) { return new Vector3 (Wrap (e.x), Wrap (e.y), Wrap (e.z)); }

		static float Wrap (float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}

		// Turns v by Euler angles in Unity's order, z then x then y; back undoes the turn.
		internal static Vector3 Turn (Vector3 e, Vector3 v, bool back)
		{
			if (back)
				return Spin (Spin (Spin (v, 1, -e.y), 0, -e.x), 2, -e.z);
			return Spin (Spin (Spin (v, 2, e.z), 0, e.x), 1, e.y);
		}

		static Vector3 Spin (Vector3 v, int axis, float angle)
		{
			double r = angle * Math.PI / 180;
			float c = (float)Math.Cos (r), s = (float)Math.Sin (r);
			if (axis == 0)
				return new Vector3 (v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			if (axis == 1)
				return new Vector3 (v.x * c + v.z * s, v.y, v.z * c - v.x * s);
			return new Vector3 (v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}
}
