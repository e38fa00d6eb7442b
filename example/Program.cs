// The start: builds the menu and the levels in code as their scene files would place them, does the
// engine's part by running the frames, and takes a player's commands from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Sign meshes go on this layer, and the mask 1 &lt;&lt; 8 = 256 given to the walkers and to
	/// ArrowSelection selects that layer alone; every other object made here stays on layer 0.
	/// </summary>
	const int SignLayer = 8;
	/// <summary>
	/// The order matters: Register adds the scenes in this order, so build index 0 is the menu and
	/// 1 and 2 are the levels, and Print uses Application.loadedLevel to index back into this
	/// array.
	/// </summary>
	static readonly string[] sceneNames = { "_MenuPrincipal", "001", "002" };
	/// <summary>
	/// The touches from the last touch command, kept between commands so each finger's
	/// deltaPosition and phase can be derived; lift empties it after sending them as ended.
	/// </summary>
	static Touch[] fingers = new Touch[0];

	public static void Main ()
	{
		Register ();
		// This only asks for the load. The first Frame runs with no objects, builds the menu at
		// its end, and the menu's Start calls come in the next frame.
		Application.LoadLevel (0);
		Engine.Frame ();
		Print ();
		string line;
		// Reads until the end of input, and prints the whole scene after each command.
		while ((line = Console.ReadLine ()) != null) {
			Do (line);
			Print ();
		}
	}

	public static void Register ()
	{
		Engine.AddScene (sceneNames [0], Menu);
		Engine.AddScene (sceneNames [1], Level);
		Engine.AddScene (sceneNames [2], Level);
	}

	public static void Menu ()
	{
		Eye (null);
		GameObject control = Make ("MenuControl", 0, 0, 0, null);
		control.tag = "MenuControl";
		control.AddComponent<MenuSelection> ();
		control.AddComponent<Fading> ().fadeOutTexture = new Texture2D (1, 1);
		for (int i = 1; i <= 2; i++) {
			// Options land at x = i * 4 - 6, so "001" is at -2 and "002" at 2, and each one's name
			// and text are its scene name.
			GameObject option = Make (sceneNames [i], i * 4 - 6, 0, 0, null);
			option.AddComponent<TextMesh> ().text = option.name;
			option.AddComponent<MenuOpOver> ();
			// Engine's mouse raycast uses mask -1 and hits this box on layer 0; without the box
			// the option never hears OnMouseEnter or OnMouseUpAsButton.
			option.AddComponent<BoxCollider> ();
		}
	}

	// As placed, the walker goes north to sign A, east past item 1 to sign B, then south to item 2.
	// The cop walks north past sign C and waits east of B.
	public static void Level ()
	{
		GameObject guide = Make ("CameraGuide", 0, 10, 0, null);
		CameraMovement pan = guide.AddComponent<CameraMovement> ();
		pan.boundsX = 5;
		pan.boundsZ = 5;
		// Eye places the camera at the guide's own position under the guide, so its local offset
		// is zero and it moves and turns with the guide.
		guide.AddComponent<CameraRotation> ().attCamera = Eye (guide.transform);
		guide.AddComponent<ArrowSelection> ().mask = 1 << SignLayer;
		guide.AddComponent<TouchInput> ();
		guide.AddComponent<ScreenPrinter> ();

		GameObject state = Make ("GameState", 0, 0, 0, null);
		state.tag = "GameState";
		GameState gs = state.AddComponent<GameState> ();
		state.AddComponent<Fading> ().fadeOutTexture = new Texture2D (1, 1);
		gs.playT = Button<PlayPauseOver> ("Play", -3.5f, 5, state).transform;
		gs.pauseT = Button<PlayPauseOver> ("Pause", -3.5f, 3, state).transform;
		Button<QuitOver> ("Quit", -2.5f, 5, state).gs = gs;
		Button<ReloadOver> ("Reload", -1.5f, 5, state).gs = gs;
		GameObject count = Make ("Count", 3, 5, 2.5f, state.transform);
		gs.medCount = count.AddComponent<TextMesh> ();
		gs.medCountR = count.AddComponent<MeshRenderer> ();
		GameObject message = Make ("FinalMessage", 0, 5, 0, state.transform);
		gs.FMTxtMesh = message.AddComponent<TextMesh> ();
		gs.FMRenderer = message.AddComponent<MeshRenderer> ();
		gs.FMRenderer.material.color = new Color (1, 1, 1, 0);

		GameObject people = Walker ("People", -6, -4, 4, false);
		people.AddComponent<PeopleControl> ().animator = people.GetComponent<Animator> ();
		GameObject cop = Walker ("Cop", 7, -5, 2, true);
		cop.tag = "Cops";
		CopsControl cops = cop.AddComponent<CopsControl> ();
		cops.PM = cop.GetComponent<PeopleMovement> ();
		cops.animator = cop.GetComponent<Animator> ();

		// A heading turns forward (0, 0, 1) about y: 90 gives +x, 180 gives -z and 0 gives +z, so
		// A points east, B south and C north.
		Sign (-6, 2, 90);
		Sign (4, 2, 180);
		Sign (7, -2, 0);
		Item (0, 2);
		Item (4, -1);
	}

	/// <summary>
	/// The parent is set before the position, so the position setter converts the world point into
	/// the parent's local space; with a null parent the point is stored as it is.
	/// </summary>
	static GameObject Make (string name, float x, float y, float z, Transform parent)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.position = new Vector3 (x, y, z);
		return go;
	}

	static Camera Eye (Transform parent)
	{
		GameObject eye = Make ("Main Camera", 0, 10, 0, parent);
		eye.tag = "MainCamera";
		eye.transform.eulerAngles = new Vector3 (90, 0, 0);
		return eye.AddComponent<Camera> ();
	}

	static T Button<T> (string name, float x, float y, GameObject parent) where T : Component, new ()
	{
		// Buttons sit at z = 2 under the GameState object, with rim power 3 on their material,
		// which Print reads back, and a box that the mouse ray can hit.
		GameObject button = Make (name, x, y, 2, parent.transform);
		button.AddComponent<MeshRenderer> ().material.SetFloat ("_RimPower", 3);
		button.AddComponent<BoxCollider> ();
		return button.AddComponent<T> ();
	}

	static GameObject Walker (string name, float x, float z, float speed, bool trigger)
	{
		GameObject walker = Make (name, x, 0, z, null);
		walker.tag = name;
		PeopleMovement movement = walker.AddComponent<PeopleMovement> ();
		movement.mask = 1 << SignLayer;
		movement.speed = speed;
		walker.AddComponent<Animator> ();
		// Engine.Triggers reports a pair only when at least one box is a trigger, so the cop's
		// trigger box is what lets it meet the walker's solid one.
		walker.AddComponent<BoxCollider> ().isTrigger = trigger;
		return walker;
	}

	static void Sign (float x, float z, float heading)
	{
		GameObject sign = Make ("ArrowSign", x, 0, z, null);
		sign.tag = "Arrow";
		sign.transform.eulerAngles = new Vector3 (0, heading, 0);
		ArrowRotation rotation = sign.AddComponent<ArrowRotation> ();
		rotation.initRand = false;
		rotation.checkRotTime = 30;
		// The mesh is made at the sign's position, so its local offset is zero; it carries the
		// sign layer and the trigger box, which ignores rotation.
		GameObject mesh = Make ("ArrowSignMesh", x, 0, z, sign.transform);
		mesh.layer = SignLayer;
		mesh.AddComponent<BoxCollider> ().isTrigger = true;
		ArrowScale scale = mesh.AddComponent<ArrowScale> ();
		scale.maxScale = 1.5f;
		scale.rateScale = 2;
	}

	static void Item (float x, float z)
	{
		GameObject item = Make ("Medios", x, 0, z, null);
		item.tag = "Medios";
		item.AddComponent<MediosRotation> ().speed = 90;
		item.AddComponent<MediosPick> ();
		item.AddComponent<BoxCollider> ().isTrigger = true;
	}

	// Runs one command, one frame (wait: its seconds of frames).
	public static void Do (string line)
	{
		// Empty entries are dropped, so extra spaces are harmless, and a blank line falls through
		// to the help text.
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// The invariant culture makes "0.5" parse the same in every locale.
		Func<int, float> number = i => float.Parse (words [i], CultureInfo.InvariantCulture);
		switch (words.Length == 0 ? "" : words [0]) {
		case "wait":
			// Runs round(S / 0.02) frames, so wait 1 gives 50, and it returns without the single
			// frame that the other commands run.
			Engine.Run (number (1));
			return;
		case "key":
			// Any word other than space is taken as Escape.
			Engine.keysUp.Add (words [1] == "space" ? KeyCode.Space : KeyCode.Escape);
			break;
		case "mouse":
			Engine.mouse = new Vector3 (number (1), number (2), 0);
			break;
		case "click":
		case "rclick":
			Engine.mouse = new Vector3 (number (1), number (2), 0);
			// The mouse moves and the release happens in the same frame, so Engine.Mouse hits the
			// box under the new point before the frame clears keysUp.
			Engine.keysUp.Add (words [0] == "click" ? KeyCode.Mouse0 : KeyCode.Mouse1);
			break;
		case "touch":
			// Each finger takes two numbers: "touch 100 200 110 200" has five words, which gives
			// two touches that read words 1–2 and 3–4.
			Touch[] now = new Touch[words.Length / 2];
			for (int i = 0; i < now.Length; i++) {
				now [i].position = new Vector2 (number (1 + 2 * i), number (2 + 2 * i));
				if (i < fingers.Length)
					now [i].deltaPosition = new Vector2 (now [i].position.x - fingers [i].position.x, now [i].position.y - fingers [i].position.y);
				// A finger beyond the previous count begins; otherwise it moved if the delta is
				// nonzero. For example, (100, 200) then (110, 200) gives a delta of (10, 0) and
				// Moved.
				now [i].phase = i >= fingers.Length ? TouchPhase.Began : now [i].deltaPosition.magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary;
			}
			// Engine clears its touches after every frame, while fingers keeps them for the next
			// command's deltas.
			Engine.touches = fingers = now;
			// The first finger also serves as the mouse position.
			Engine.mouse = now [0].position;
			break;
		case "lift":
			for (int i = 0; i < fingers.Length; i++) {
				fingers [i].phase = TouchPhase.Ended;
				fingers [i].deltaPosition = new Vector2 ();
			}
			Engine.touches = fingers;
			// Once lifted, the fingers are forgotten, so the next touch starts again as Began.
			fingers = new Touch[0];
			break;
		default:
			Console.WriteLine ("commands: wait S, key space|escape, mouse X Y, click X Y, rclick X Y, touch X Y [X Y], lift");
			return;
		}
		Engine.Frame ();
	}

	// The screen: the scene, a line per object, the GUI's colour alpha and labels.
	public static void Print ()
	{
		Console.WriteLine ("scene " + sceneNames [Application.loadedLevel]);
		foreach (GameObject go in Engine.objects) {
			Transform t = go.transform;
			// Only the heading about y and the x scale are shown.
			string line = Format ("  {0} at ({1:0.##}, {2:0.##}, {3:0.##}) heading {4:0.#} scale {5:0.##}", go.name, t.position.x, t.position.y, t.position.z, t.eulerAngles.y, t.localScale.x);
			TextMesh text = go.GetComponent<TextMesh> ();
			if (text != null)
				line += Format (" text \"{0}\" colour {1:0.##} alpha {2:0.##}", text.text, text.color.r, text.color.a);
			Renderer renderer = go.GetComponent<Renderer> ();
			if (renderer != null)
				line += Format (" material alpha {0:0.##} rim {1:0.##}", renderer.material.color.a, renderer.material.GetFloat ("_RimPower"));
			Animator animator = go.GetComponent<Animator> ();
			if (animator != null)
				line += " AnimState " + animator.GetInteger ("AnimState");
			Camera camera = go.GetComponent<Camera> ();
			if (camera != null)
				line += Format (" fov {0:0.#}", camera.fieldOfView);
			Console.WriteLine (line);
		}
		// The GUI colour and labels are the ones left by the last frame's OnGUI calls, because
		// Frame resets them before each pass.
		Console.WriteLine (Format ("  GUI alpha {0:0.##} labels: {1}", GUI.color.a, string.Join (" | ", GUI.labels)));
	}

	/// <summary>
	/// The invariant culture keeps a dot as the decimal sign in every line printed.
	/// </summary>
	static string Format (string format, params object[] args) { return string.Format (CultureInfo.InvariantCulture, format, args); }
}
