// Stand-in for Unity's saved preferences and level loading. Preferences are a plain key=value file
// in the working folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		// Read back from the file at the first use.
		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (file))
						foreach (string line in File.ReadAllLines (file))
							values [line.Substring (0, line.IndexOf ('='))] = line.Substring (line.IndexOf ('=') + 1);
				}
				return values;
			}
		}

		public static string GetString (string key)
		{
			string value;
			return Values.TryGetValue (key, out value) ? value : "";
		}

		public static void SetString (string key, string value) { Values [key] = value; }
		public static bool HasKey (string key) { return Values.ContainsKey (key); }
		public static void DeleteAll () { Values.Clear (); }
		public static void Save () { File.WriteAllLines (file, Values.Select (pair => pair.Key + "=" + pair.Value)); }
	}

	// A level asked for is loaded at the end of the frame; an unknown name loads nothing.
	public static class Application
	{
		public static int levelCount { get { return Engine.scenes.Count; } }
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (string name) { LoadLevel (Engine.scenes.FindIndex (scene => scene.Key == name)); }
		public static void LoadLevel (int index) { Engine.next = index; }
	}
}
