// Stand-in for Unity's math types, random numbers and time: only the members the game, the example
// and the tests call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : new Vector3 (); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Components must match exactly here, unlike Unity, where == holds for vectors closer than
		/// about 1e-5; a box that shifts by any tiny amount therefore counts as moved in
		/// Engine.Triggers.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01 (t); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	// Nothing is drawn, so a rectangle keeps nothing.
	public struct Rect
	{
		public Rect (float x, float y, float width, float height) { }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Abs (float f) { return Math.Abs (f); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
		public static float Clamp01 (float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static void InitState (int seed) { random = new System.Random (seed); }
		public static float value { get { return (float)random.NextDouble (); } }
		/// <summary>
		/// NextDouble stays below 1, so this never returns max, unlike Unity's float Range, which
		/// can return max.
		/// </summary>
		public static float Range (float min, float max) { return min + (max - min) * value; }
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	// Every frame lasts 0.02 s.
	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frameCount * deltaTime; } }
	}
}
