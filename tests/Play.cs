using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene of the example with a fresh PlayerPrefs file and drives it with the host's commands.
public static class Play {
	public static string PrefsFile;
	// The clips started since the scene was started, and those of them that the player's own sources played.
	public static List<string> Heard = new List<string>(), PlayerHeard = new List<string>();

	static Play () {
		AudioSource.started += (source, clip) => {
			Heard.Add(clip.name);
			if (source.gameObject == RM.PO) PlayerHeard.Add(clip.name);
		};
	}

	public static void Fresh () {
		PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-test-" + System.Guid.NewGuid().ToString("N") + ".txt");
		PlayerPrefs.path = PrefsFile;
		Debug.writer = TextWriter.Null;
		Program.output = TextWriter.Null;
		Heard.Clear();
		PlayerHeard.Clear();
		World.Setup();
	}

	public static void Start (string scene) {
		Fresh();
		Engine.LoadScene(scene);
	}

	// Runs the host's commands (hold, release, tap, axis, mouse, type, click, screen, walk, frames).
	public static void Run (params string[] commands) {
		foreach (string c in commands) Program.Command(c);
	}

	public static void Frames (int count) { Run("frames " + count); }
}
