// Stand-in for Unity's renderers, text, textures, animators and GUI: nothing is drawn; what was set
// can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material
	{
		public Color color = new Color (1, 1, 1, 1);
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		public float GetFloat (string name)
		{
			float value;
			floats.TryGetValue (name, out value);
			return value;
		}

		public void SetFloat (string name, float value) { floats [name] = value; }
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Texture2D : Object
	{
		public Texture2D (int width, int height) { }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) { integers [name] = value; }

		public int GetInteger (string name)
		{
			int value;
			integers.TryGetValue (name, out value);
			return value;
		}
	}

	// Keeps the labels and the colour of the last frame's OnGUI calls.
	public static class GUI
	{
		public static Color color = new Color (1, 1, 1, 1);
		public static int depth;
		public static readonly List<string> labels = new List<string> ();

		public static void DrawTexture (Rect position, Texture2D image) { }

		public static void Label (Rect position, string text) { labels.Add (text); }
	}
}
