// The host's part, as Unity's player would play it: an 800x480 Android screen, the game's scenes,
// the first scene "Logo" (or the one named on the command line), then one typed command a line:
//   wait S | tap X Y | down X Y | move X Y | up | back | state
// Screen coordinates are GUI coordinates: pixels, origin top-left.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Each simulated frame advances the game by 0.02 seconds, and every command that changes input
	/// runs at least one such frame so the game can notice the change.
	/// </summary>
	const float kFrame = 0.02f;

	static void Main(string[] args)
	{
		// Both the default for new threads and the current thread use the invariant culture, so
		// float.Parse reads "0.5" with a dot and the numbers the state command prints use dots,
		// whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.SetResolution(800, 480, true);
		Application.platform = RuntimePlatform.Android;
		// The builder is registered before Engine.Start is given the first scene's name, so that
		// scene too can be built by Scenes.Build.
		Engine.SceneBuilder = Scenes.Build;
		Engine.Start(args.Length > 0 ? args[0] : "Logo");
		string line;
		// The loop ends at end of input or once the game asks to quit; either way PlayerPrefs are
		// saved afterwards.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Splitting on spaces and tabs with empty entries removed lets extra whitespace
			// through, and a blank line gives no parts and is skipped.
			string[] p = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 0) continue;
			switch (p[0])
			{
				case "wait":
					// The seconds are rounded to the nearest 0.02-second frame, since a frame runs
					// while more than half of one remains: "wait 0.1" runs at t = 0.1, 0.08, 0.06,
					// 0.04 and 0.02, five frames. A quit request ends the wait early.
					for (float t = float.Parse(p[1]); t > kFrame / 2 && !Engine.QuitRequested; t -= kFrame) Engine.Frame(kFrame);
					break;
				// Press and release each get a frame of their own, so the finger is down for one
				// whole frame before it lifts.
				case "tap": Input.Press(At(p)); Engine.Frame(kFrame); Input.Release(); Engine.Frame(kFrame); break;
				case "down": Input.Press(At(p)); Engine.Frame(kFrame); break;
				case "move": Input.Drag(At(p)); Engine.Frame(kFrame); break;
				case "up": Input.Release(); Engine.Frame(kFrame); break;
				case "back":
					// Unity reports the Android back key as KeyCode.Escape, so back is Escape held
					// for one frame and released in the next.
					Input.PressKey(KeyCode.Escape); Engine.Frame(kFrame);
					Input.ReleaseKey(KeyCode.Escape); Engine.Frame(kFrame);
					break;
				// state only reads the game; it runs no frame.
				case "state": PrintState(); break;
				default: Console.Error.WriteLine("unknown command: " + line); break;
			}
		}
		// Unity writes PlayerPrefs to disk when the application quits.
		PlayerPrefs.Save();
	}

	// GUI coordinates (origin top-left) to screen coordinates (origin bottom-left).
	static Vector2 At(string[] p)
	{
		// Example: GUI point (100, 100) on the 480-pixel-high screen becomes screen point (100,
		// 380).
		return new Vector2(float.Parse(p[1]), Screen.height - float.Parse(p[2]));
	}

	static void PrintState()
	{
		// A UI number prints as the rest of the name of a public static Constants field starting
		// CURRENT_UI_ whose value equals it; with no such field the number itself prints, and 0
		// prints as LOADING unless a field matches it.
		string ui = GameState.sCurrentUI == 0 ? "LOADING" : "" + GameState.sCurrentUI;
		foreach (FieldInfo f in typeof(Constants).GetFields(BindingFlags.Public | BindingFlags.Static))
			if (f.Name.StartsWith("CURRENT_UI_") && Equals(f.GetValue(null), GameState.sCurrentUI))
				ui = f.Name.Substring("CURRENT_UI_".Length);
		// Unity's conversion of an Object to bool is false for null or destroyed, so blood prints
		// as "-" when there is no PlayerDamage.
		string blood = GameState.sPlayerDamage
			? GameState.sPlayerDamage.GetPlayerCurrentBlood() + "/" + GameState.sPlayerDamage.GetPlayerMaxBlood() : "-";
		int[] items = GameState.sAssistanceNums;
		Console.WriteLine("scene=" + Application.loadedLevelName + " ui=" + ui + " level=" + GameState.sCurrentLevel
			+ " money=" + GameState.sPlayerMoney + " crystal=" + GameState.sPlayerCrystal
			+ " gun=" + (string.IsNullOrEmpty(GameState.sCurrentGunName) ? "-" : GameState.sCurrentGunName)
			+ " blood=" + blood + " monsters=" + (GameState.sMonsterInfoAL == null ? 0 : GameState.sMonsterInfoAL.Count)
			+ " kills=" + GameState.sTotalKilledMonsters
			+ " bombs=" + (items == null ? "-" : "" + items[Constants.ASSISTANCE_BOMB_INDEX])
			+ " bloods=" + (items == null ? "-" : "" + items[Constants.ASSISTANCE_BLOOD_INDEX])
			+ " paused=" + GameState.sIsPaused + " timescale=" + Time.timeScale
			+ " music=" + GameState.sIsMusicOn + " sound=" + GameState.sIsSoundEffectOn);
		// Every item of the last OnGUI repaint prints: those with text as label lines, the rest as
		// draw lines with their name and rounded rect.
		foreach (Drawn d in GUI.LastRepaint)
		{
			if (d.text != null) Console.WriteLine("label " + d.text);
			else Console.WriteLine("draw " + d.name + " " + Box(d.rect));
		}
		// Each enabled UI camera lists every enabled collider on a layer in its culling mask as a
		// widget, its box being the collider's world bounds projected by that camera and given
		// with GUI y, top edge first.
		foreach (UICamera ui2 in (UICamera[])UnityEngine.Object.FindObjectsOfType(typeof(UICamera)))
		{
			Camera cam = ui2.camera;
			if (cam == null || !cam.enabled) continue;
			foreach (Collider c in (Collider[])UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!c.enabled || (cam.cullingMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				// The two corners are projected separately and their min, max and differences
				// taken, since the projected min corner need not be the lower-left one on screen.
				Vector3 lo = cam.WorldToScreenPoint(b.min), hi = cam.WorldToScreenPoint(b.max);
				Console.WriteLine("widget " + c.name + " " + Box(new Rect(Math.Min(lo.x, hi.x), Screen.height - Math.Max(lo.y, hi.y), Math.Abs(hi.x - lo.x), Math.Abs(hi.y - lo.y))));
			}
		}
		foreach (GUITexture g in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
		{
			if (!g.enabled) continue;
			Rect r = g.GetScreenRect();
			// GetScreenRect has its origin at the bottom left, so the top edge in GUI coordinates
			// is the height minus yMax: the scene1 button, inset (20, 340, 140, 100), prints as 20
			// 40 140 100.
			Console.WriteLine("guitexture " + g.name + " " + Box(new Rect(r.x, Screen.height - r.yMax, r.width, r.height)));
		}
		foreach (GUIText g in (GUIText[])UnityEngine.Object.FindObjectsOfType(typeof(GUIText)))
			Console.WriteLine("guitext " + g.name + " " + g.text);
		// The world as the main camera shows it: each monster and dropped gun in front of it.
		Camera main = Camera.main;
		// Scenes that build no camera tagged MainCamera end the listing here.
		if (main == null) return;
		foreach (string tag in new[] { "Monster", "Assistance" })
			foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
			{
				// The first collider on the object or its children gives the point: for a monster
				// its body box, for a pickup its AssistanceGun box.
				Collider c = (Collider)go.GetComponentInChildren(typeof(Collider));
				if (c == null) continue;
				Vector3 centre = c.bounds.center, p = main.WorldToScreenPoint(centre);
				// A positive z puts the centre in front of the camera; a point behind it would
				// still project to a screen x and y, so it is left out. Printed are GUI x and y
				// and the distance from the camera.
				if (p.z > 0)
					Console.WriteLine("seen " + go.name + " " + Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(Screen.height - p.y)
						+ " " + Mathf.RoundToInt(Vector3.Distance(main.transform.position, centre)));
			}
	}

	static string Box(Rect r)
	{
		// Each of x, y, width and height is rounded to the nearest whole pixel.
		return Mathf.RoundToInt(r.x) + " " + Mathf.RoundToInt(r.y) + " " + Mathf.RoundToInt(r.width) + " " + Mathf.RoundToInt(r.height);
	}
}
