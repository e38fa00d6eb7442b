// Stand-in for Unity's physics, camera and screen: axis-aligned boxes and rays through them, no
// rigid bodies. Only the members the game, the example and the tests call.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component
	{
	}

	// A box around the object's position, its size scaled by localScale; rotation is not applied.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);
		public bool isTrigger;

		internal Vector3 min { get { return transform.position + center - half; } }
		internal Vector3 max { get { return transform.position + center + half; } }

		Vector3 half {
			get {
				Vector3 s = transform.localScale;
				return new Vector3 (size.x * s.x, size.y * s.y, size.z * s.z) * 0.5f;
			}
		}

		internal bool Overlaps (BoxCollider other)
		{
			Vector3 a = min, b = max, c = other.min, d = other.max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}

		// The distance at which the ray enters the box, or -1 when it misses or starts inside.
		internal float Enter (Ray ray)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3 lo = min, hi = max;
			for (int i = 0; i < 3; i++) {
				float o = Axis (ray.origin, i), d = Axis (ray.direction, i), a = Axis (lo, i), b = Axis (hi, i);
				if (d == 0) {
					if (o < a || o > b)
						return -1;
					continue;
				}
				near = Math.Max (near, Math.Min ((a - o) / d, (b - o) / d));
				far = Math.Min (far, Math.Max ((a - o) / d, (b - o) / d));
			}
			return near >= 0 && near <= far ? near : -1;
		}

		static float Axis (Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast (new Ray (origin, direction), out hitInfo, maxDistance, layerMask);
		}

		// The nearest box on the mask's layers that the ray enters within maxDistance.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			foreach (BoxCollider box in Engine.Boxes ()) {
				if ((layerMask & 1 << box.gameObject.layer) == 0)
					continue;
				float distance = box.Enter (ray);
				if (distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo.collider = box;
					hitInfo.point = ray.origin + ray.direction * distance;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag ("MainCamera");
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}

		// From the camera through the screen point, in the perspective of fieldOfView.
		public Ray ScreenPointToRay (Vector3 position)
		{
			float tan = (float)Math.Tan (fieldOfView * Math.PI / 360);
			Vector3 v = ScreenToViewportPoint (position);
			Vector3 look = new Vector3 ((v.x * 2 - 1) * tan * Screen.width / Screen.height, (v.y * 2 - 1) * tan, 1);
			return new Ray (transform.position, Transform.Turn (transform.eulerAngles, look, false));
		}

		public Vector3 ScreenToViewportPoint (Vector3 position)
		{
			return new Vector3 (position.x / Screen.width, position.y / Screen.height, position.z);
		}
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}
}
