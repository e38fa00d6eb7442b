/*
 * Scripted playthroughs of the example game check its signs, walker and cop, items, buttons,
 * fades, menu, camera gestures, saved progress and ads. Each test calls Open to reset the save,
 * seed and scene, then feeds text commands to Program.Do through Do, and reads results from scene
 * objects and PlayerPrefs. Printed wraps Do to capture console output. The scene and console are
 * shared, so the tests rely on running one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test opens the example's scenes and plays them through its commands, as a player would.
public class GameTests
{
	/// <summary>
	/// Screen points kept as strings: SignA and SignB start with a space so they can follow
	/// "click", "rclick" or "mouse", as "click" + SignA gives "click 137 327".
	/// </summary>
	const string Option001 = "click 312 240", Option002 = "click 488 240", SignA = " 137 327", SignB = " 575 327";
	const string PlayButton = " 77 425", Quit = "click 169 425", Reload = "click 261 425";

	/// <summary>
	/// Runs once, before any test touches Program.Do.
	/// </summary>
	static GameTests () { Program.Register (); }

	// A fresh save and seed, the menu, then the option clicked there.
	static void Open (string option = Option001)
	{
		// Clears stored progress, so each test starts with MaxLevel and CurrentLvl unset unless it
		// sets them.
		PlayerPrefs.DeleteAll ();
		// A fixed seed makes any Random-driven behaviour repeat between runs.
		UnityEngine.Random.InitState (1);
		Application.LoadLevel (0);
		// Do skips null lines, so Open (null) sends only "lift" and leaves the menu scene loaded.
		Do ("lift", option);
	}

	static void Do (params string[] lines)
	{
		foreach (string line in lines)
			if (line != null)
				Program.Do (line);
	}

	static string Printed (params string[] lines)
	{
		// Console.Out is put back in finally, so a failing command cannot leave later output going
		// into this capture.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			Do (lines);
		} finally {
			Console.SetOut (console);
		}
		// Everything written while the lines ran; an empty string means nothing was printed.
		return printed.ToString ();
	}

	static Transform Find (string name) { return GameObject.Find (name).transform; }
	/// <summary>
	/// The index picks from the array returned for the "Arrow" tag, and the tests treat indexes 0
	/// to 2 as the same three signs throughout.
	/// </summary>
	static float Heading (int sign) { return GameObject.FindGameObjectsWithTag ("Arrow") [sign].transform.eulerAngles.y; }
	static int AnimState (string name) { return Find (name).GetComponent<Animator> ().GetInteger ("AnimState"); }
	static string Count () { return Find ("Count").GetComponent<TextMesh> ().text; }

	[Fact]
	public void SignsStartAsPlacedTurnOnClicksAndByThemselvesWhilePlaying ()
	{
		Open ();
		foreach (GameObject sign in GameObject.FindGameObjectsWithTag ("Arrow"))
			sign.GetComponent<ArrowRotation> ().checkRotTime = 3;
		// A placed heading may read back a hair off the allowed one.
		GameObject.FindGameObjectsWithTag ("Arrow") [0].transform.eulerAngles = new Vector3 (0, 89.99999f, 0);
		Do ("wait 0.1");
		// After 0.1 s sign 0 reads 90 rather than the 89.99999 it was given.
		Assert.Equal (new[] { 90f, 180, 0 }, new[] { Heading (0), Heading (1), Heading (2) });
		// One left click on sign A turns it from 90 to 180.
		Do ("click" + SignA);
		Assert.Equal (180, Heading (0));
		// Two right clicks take sign A from 180 through 90 to 0, and 10 s without play leaves all
		// three headings as they are.
		Do ("rclick" + SignA, "rclick" + SignA, "wait 10");
		Assert.Equal (new[] { 0f, 180, 0 }, new[] { Heading (0), Heading (1), Heading (2) });
		// Once play starts, 10 s is enough for at least one heading to change.
		Do ("key space", "wait 10");
		Assert.NotEqual (new[] { 0f, 180, 0 }, new[] { Heading (0), Heading (1), Heading (2) });
	}

	[Fact]
	public void HoveredSignGrowsHoldsAndShrinksBack ()
	{
		Open ();
		// Hovering for 0.3 s grows the sign to 1.5, it holds at 0.5 s, and by 1.0 s it is back to
		// 1.
		Do ("mouse" + SignA, "wait 0.3");
		Assert.Equal (1.5f, Find ("ArrowSignMesh").localScale.x);
		Do ("wait 0.2");
		Assert.Equal (1.5f, Find ("ArrowSignMesh").localScale.x);
		Do ("wait 0.5");
		Assert.Equal (1, Find ("ArrowSignMesh").localScale.x);
	}

	[Fact]
	public void WalkerAndCopWalkTheSignsOncePlayStarts ()
	{
		Open ();
		Do ("wait 1");
		// Before play starts the walker stays at its start point.
		Assert.Equal (new Vector3 (-6, 0, -4), Find ("People").position);
		Do ("key space", "wait 3.7");
		Assert.Equal (90, Find ("People").eulerAngles.y);
		// z is compared to three decimal places; x only has to fall between 1 and 3.5.
		Assert.Equal (2, Find ("People").position.z, 3);
		Assert.InRange (Find ("People").position.x, 1, 3.5f);
		Assert.Equal (new Vector3 (7, 0, 2), Find ("Cop").position);
	}

	[Fact]
	public void ItemsSpinAndTheWalkerPicksThem ()
	{
		Open ();
		Do ("key space", "wait 1");
		Assert.NotEqual (new Vector3 (), Find ("Medios").eulerAngles);
		Assert.Equal ("0/2", Count ());
		Do ("wait 2.5");
		Assert.Equal ("1/2", Count ());
		Assert.Single (GameObject.FindGameObjectsWithTag ("Medios"));
	}

	[Fact]
	public void PickingEveryItemWinsSavesAndLoadsTheNextLevelAfterTheAd ()
	{
		Open ();
		// No ad text is printed while the level is played and won.
		Assert.Equal ("", Printed ("key space", "wait 7", "key space"));
		Vector3 stopped = Find ("People").position;
		Assert.Equal ("2/2", Count ());
		Assert.Equal (5, AnimState ("People"));
		Assert.Equal (0, Find ("Cop").GetComponent<CopsControl> ().state);
		Assert.False (Find ("ArrowSign").GetComponent<ArrowRotation> ().rotateBool);
		Assert.False (Find ("CameraGuide").GetComponent<ArrowSelection> ().enabled);
		Assert.Equal (3, Find ("Play").position.y);
		// Alpha between 0.5 and 0.9 means the final message is partway through fading in.
		Assert.InRange (Find ("FinalMessage").GetComponent<MeshRenderer> ().material.color.a, 0.5f, 0.9f);
		// PlayerPrefs are read back from PlayerPrefs.txt in the working directory.
		Assert.Contains ("MaxLevel=002", File.ReadAllLines ("PlayerPrefs.txt"));
		Assert.Contains ("CurrentLvl=002", File.ReadAllLines ("PlayerPrefs.txt"));
		Do ("wait 1");
		Assert.Equal (stopped, Find ("People").position);
		// The ad is printed once during the next 6 s, and level 2 is loaded by the end.
		Assert.Equal ("interstitial ad shown\n", Printed ("wait 6"));
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void CopTouchingTheWalkerCatchesItAndLocksPause ()
	{
		Open ();
		// Right-clicking sign B before play changes the route, so the cop meets the walker within
		// 6 s.
		Do ("rclick" + SignB, "key space", "wait 6", "key space");
		Vector3 caught = Find ("People").position;
		Assert.Equal (4, Find ("People").GetComponent<PeopleControl> ().state);
		Assert.Equal (new[] { 4, 0 }, new[] { AnimState ("People"), AnimState ("Cop") });
		Assert.Equal (0, Find ("Cop").GetComponent<CopsControl> ().state);
		Assert.Equal (3, Find ("Play").position.y);
		Do ("wait 1");
		Assert.Equal (caught, Find ("People").position);
	}

	[Fact]
	public void SpaceEscapeAndTheButtonsStartPauseAndResume ()
	{
		Open ();
		Do ("mouse" + PlayButton);
		// Hovering a button sets _RimPower to 2; clicking it leaves 3.
		Assert.Equal (2, Find ("Play").GetComponent<Renderer> ().material.GetFloat ("_RimPower"));
		Do ("click" + PlayButton, "wait 0.5");
		Assert.Equal (new[] { 3f, 5 }, new[] { Find ("Play").position.y, Find ("Pause").position.y });
		Assert.Equal (3, Find ("Play").GetComponent<Renderer> ().material.GetFloat ("_RimPower"));
		// Escape pauses: Play and Pause swap heights, from 3 and 5 to 5 and 3.
		Do ("wait 0.7", "key escape", "wait 0.1");
		Vector3 paused = Find ("People").position;
		// Paused inside sign A's trigger, with the sign pulsing under the mouse.
		Do ("mouse 124 345", "wait 1");
		Assert.Equal (paused, Find ("People").position);
		Assert.Equal (new[] { 5f, 3 }, new[] { Find ("Play").position.y, Find ("Pause").position.y });
		Do ("key space", "wait 0.1");
		Assert.True (Find ("People").position.z > paused.z);
	}

	[Fact]
	public void QuitAndReloadLoadAfterTheFade ()
	{
		Open ();
		Do ("mouse 261 425");
		Assert.Equal (2, Find ("Reload").GetComponent<Renderer> ().material.GetFloat ("_RimPower"));
		// Reloading after 1 s of play raises Reload to y 3 at 0.5 s, and by 1.3 s the walker is
		// back at its start.
		Do ("key space", "wait 1", Reload, "wait 0.5");
		Assert.Equal (3, Find ("Reload").position.y);
		Do ("wait 0.8");
		Assert.Equal (new Vector3 (-6, 0, -4), Find ("People").position);
		// Quit still shows level 1 at 0.5 s and the menu, level 0, at 1.3 s.
		Do (Quit, "wait 0.5");
		Assert.Equal (1, Application.loadedLevel);
		Do ("wait 0.8");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void ScenesFadeInAndBeginFadeOutFadesOut ()
	{
		Open ();
		Do ("wait 0.5");
		// Alpha is checked to one decimal: about 0.6 at 0.5 s of fade-in and 0 by 1.5 s, then
		// about 0.4 and 0.8 at 0.5 s and 1.0 s of fade-out.
		Assert.Equal (0.6f, GUI.color.a, 1);
		Do ("wait 1");
		Assert.Equal (0, GUI.color.a);
		Do (Quit, "wait 0.5");
		Assert.Equal (0.4f, GUI.color.a, 1);
		Do ("wait 0.5");
		Assert.Equal (0.8f, GUI.color.a, 1);
	}

	[Fact]
	public void MenuOptionsLightUpAndOpenTheirLevel ()
	{
		Open (null);
		Do ("mouse 312 240");
		Assert.Equal (0.47f, Find ("001").GetComponent<TextMesh> ().color.r);
		Do ("mouse 600 400");
		Assert.Equal (1, Find ("001").GetComponent<TextMesh> ().color.r);
		Do (Option001);
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal ("001", PlayerPrefs.GetString ("CurrentLvl"));
	}

	[Fact]
	public void OneFingerPansAndTwoFingersZoomAndTurnTheCamera ()
	{
		Open ();
		// A 200-pixel one-finger drag moves the guide to x -0.5; two fingers spreading from 200 to
		// 240 pixels apart give a field of view of 55.
		Do ("touch 400 240", "touch 600 240", "lift", "touch 300 240 500 240", "touch 280 240 520 240");
		Assert.Equal (new Vector3 (-0.5f, 10, 0), Find ("CameraGuide").position);
		Assert.Equal (55, Find ("Main Camera").GetComponent<Camera> ().fieldOfView);
		// Tilting the finger pair gives a heading of 340, compared with no decimals.
		Do ("touch 280 250 520 230");
		Assert.Equal (340, Find ("CameraGuide").eulerAngles.y, 0);
	}

	[Theory]
	[InlineData ("400 240", "TAP")]
	[InlineData ("600 240", "DERECHA")]
	[InlineData ("200 240", "IZQUIERDA")]
	[InlineData ("400 440", "ARRIBA")]
	[InlineData ("400 40", "ABAJO")]
	[InlineData ("160 440", "DERECHA", "100 470")]
	public void TouchPrintsItsSwipeOrTap (string to, string shown, string from = "400 240")
	{
		Open ();
		Do ("touch " + from, "touch " + to, "lift");
		Assert.Equal (new[] { shown }, GUI.labels);
		// A touch lifted where it started reads as TAP.
		Do ("touch " + from, "lift");
		Assert.Equal (new[] { "TAP" }, GUI.labels);
	}

	[Fact]
	public void EveryLevelRequestsAnInterstitialShownBeforeItIsLeft ()
	{
		Open ();
		// Leaving one level by Reload and the next by Quit prints the ad once each.
		Assert.Equal ("interstitial ad shown\ninterstitial ad shown\n", Printed (Reload, "wait 1.3", Quit, "wait 1.3"));
	}

	[Fact]
	public void LockedLevelDoesNothingOnAFreshSave ()
	{
		// On a fresh save option 002 stays locked: the menu stays loaded and CurrentLvl is never
		// written.
		Open (Option002);
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal ("001", PlayerPrefs.GetString ("MaxLevel"));
		Assert.False (PlayerPrefs.HasKey ("CurrentLvl"));
	}

	[Fact]
	public void OnlyClearingTheHighestOpenLevelUnlocksOneAndTheLastLoadsNothing ()
	{
		Open ();
		// With MaxLevel already 002, clearing level 001 leaves it at 002 and loads level 2;
		// clearing 002 then raises it to 003 but prints no ad and leaves the count at 2/2.
		PlayerPrefs.SetString ("MaxLevel", "002");
		Do ("key space", "wait 15");
		Assert.Equal (new[] { "002", "002" }, new[] { PlayerPrefs.GetString ("MaxLevel"), PlayerPrefs.GetString ("CurrentLvl") });
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal ("", Printed ("key space", "wait 15"));
		Assert.Equal ("003", PlayerPrefs.GetString ("MaxLevel"));
		Assert.Equal ("2/2", Count ());
	}

	[Fact]
	public void ProgressPastLevelNineIsPaddedToThreeDigits ()
	{
		Open ();
		// Clearing level 009 stores 010, three digits, not 10.
		PlayerPrefs.SetString ("MaxLevel", "009");
		PlayerPrefs.SetString ("CurrentLvl", "009");
		Do ("key space", "wait 6");
		Assert.Equal ("010", PlayerPrefs.GetString ("MaxLevel"));
	}

	[Fact]
	public void CameraPanStaysInItsBoundsAndZoomWithin15To60 ()
	{
		Open ();
		Do ("touch 400 240");
		for (int x = 800; x > 790; x--)
			Do ("touch " + x + " 240");
		// Dragging right in 1-pixel steps stops the guide at x -5.
		Assert.Equal (new Vector3 (-5, 10, 0), Find ("CameraGuide").position);
		Do ("lift", "touch 300 240 500 240");
		for (int i = 1; i <= 10; i++)
			Do ("touch " + (300 - 20 * i) + " 240 " + (500 + 20 * i) + " 240");
		// Ten spreads of 20 pixels per finger stop the field of view at 15; ten pinches back stop
		// it at 60.
		Assert.Equal (15, Find ("Main Camera").GetComponent<Camera> ().fieldOfView);
		for (int i = 1; i <= 10; i++)
			Do ("touch " + (100 + 20 * i) + " 240 " + (700 - 20 * i) + " 240");
		Assert.Equal (60, Find ("Main Camera").GetComponent<Camera> ().fieldOfView);
	}
}
