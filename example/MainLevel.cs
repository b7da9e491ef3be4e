// The host's part: the main level, LoadMusic.
using UnityEngine;

public static class MainLevel {
	public static void Build () { }
}
