// The example host: plays the engine's part. It loads a scene, feeds the input typed on stdin frame
// by frame, and prints what a player would see.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program {
	// Where the status lines go; the tests point it elsewhere.
	public static TextWriter output = Console.Out;

	public static int Main (string[] args) {
		string prefs = Environment.GetEnvironmentVariable("PREFS_FILE");
		PlayerPrefs.path = string.IsNullOrEmpty(prefs) ? "prefs.txt" : prefs;
		if (Environment.GetEnvironmentVariable("SHOW_LOG") == null) Debug.writer = TextWriter.Null;
		World.Setup();
		AudioSource.started += (source, clip) => output.WriteLine("sound: " + clip.name);
		Application.urlOpened += url => output.WriteLine("url: " + url);
		string scene = args.Length > 0 ? args[0] : World.SceneNames[0];
		Engine.LoadScene(scene);
		output.WriteLine("scene: " + Application.loadedLevelName);
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			if (!Command(line.Trim())) break;
		}
		PlayerPrefs.Save();
		return 0;
	}

	static void Frames (int count) {
		for (int i = 0; i < count && !Engine.quitRequested; i++) {
			Engine.Frame();
			if (Engine.LoadedThisFrame) output.WriteLine("scene: " + Application.loadedLevelName);
		}
		if (Engine.quitRequested) output.WriteLine("quit");
	}

	// Runs one command; false ends the program. The tests drive the game through these same commands.
	public static bool Command (string line) {
		if (line.Length == 0 || line.StartsWith("#")) return true;
		string[] words = line.Split(' ');
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0]) {
			case "hold": Input.SetHeld(rest, true); break;
			case "release": Input.SetHeld(rest, false); break;
			case "tap":
				// Right after a frame that saw it held, one more frame sees it let go, so two taps are two presses.
				if (Input.HeldLastFrame(rest)) Frames(1);
				Input.SetHeld(rest, true); Frames(1); Input.SetHeld(rest, false); break;
			case "axis": {
				int cut = rest.LastIndexOf(' ');
				Input.SetAxis(rest.Substring(0, cut), float.Parse(rest.Substring(cut + 1), CultureInfo.InvariantCulture));
				break;
			}
			case "mouse": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0); break;
			case "type": Input.Type(rest.Replace("\\n", "\n").Replace("\\b", "\b")); break;
			case "click": Click(rest); break;
			case "screen": Screen.SetResolution((int)Number(words[1]), (int)Number(words[2]), Screen.fullScreen); break;
			case "walk": Walk(Number(words[1]), Number(words[2])); break;
			case "frames": Frames(int.Parse(words[1])); Status(); break;
			case "quit": return false;
			default: output.WriteLine("unknown command: " + line); break;
		}
		return !Engine.quitRequested;
	}

	static float Number (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Points the mouse at a menu button through the Menu Camera and clicks it with the left button.
	static void Click (string name) {
		GameObject menuCamera = GameObject.Find("Menu Camera");
		GameObject button = FindActive(name);
		if (menuCamera == null || button == null) { output.WriteLine("no button: " + name); return; }
		Input.mousePosition = menuCamera.camera.WorldToScreenPoint(button.transform.position);
		Input.SetHeld("mouse0", true);
		Frames(1);
		Input.SetHeld("mouse0", false);
		Frames(1);
	}

	static GameObject FindActive (string name) {
		foreach (Collider c in (Collider[])UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
			if (c.name == name && c.enabled) return c.gameObject;
		return null;
	}

	// The bedroom's first-person body walks: that controller is outside the project, so the host moves it.
	static void Walk (float x, float z) {
		GameObject body = GameObject.FindGameObjectWithTag("Player");
		if (body == null) { output.WriteLine("nobody walks here"); return; }
		Vector3 step = body.transform.TransformDirection(new Vector3(x, 0, z));
		for (int i = 0; i < 30; i++) {
			body.transform.position += step / 30;
			Frames(1);
		}
	}

	static void Status () {
		string s = string.Format(CultureInfo.InvariantCulture, "[{0}] frame {1} timeScale {2} menu {3}", Application.loadedLevelName, Time.frameCount, Time.timeScale, RM.M != null && RM.M.activated ? "open" : "closed");
		if (RM.P != null) {
			Vector3 p = RM.P.transform.position;
			s += string.Format(CultureInfo.InvariantCulture, " pos ({0:F1}, {1:F1}, {2:F1}) speed {3:F1} grounded {4} rewinding {5} wipeout {6}", p.x, p.y, p.z, RM.P.GetSpeed(), RM.P.grounded, RM.P.rewinding, RM.P.eatingIt);
		}
		output.WriteLine(s);
		foreach (TextMesh t in (TextMesh[])UnityEngine.Object.FindObjectsOfType(typeof(TextMesh))) {
			// The menu's texts are seen only through the Menu Camera, while the menu is open.
			bool inClosedMenu = RM.M != null && !RM.M.activated && t.transform.root == RM.M.transform.root;
			if (t.renderer.enabled && t.text.Length > 0 && !inClosedMenu) output.WriteLine("  " + t.name + ": " + t.text.Replace("\n", " / "));
		}
		foreach (GUIText t in (GUIText[])UnityEngine.Object.FindObjectsOfType(typeof(GUIText)))
			if (t.enabled && t.text.Length > 0) output.WriteLine("  " + t.name + ": " + t.text);
	}
}
