// The host's part: the scenes other than the main level.
using UnityEngine;

public static class Scenes {
	public static void Intro () { }
	public static void Bedroom () { }
	public static void TitleScreen () { }
	public static void Tutorial () { }
	public static void Glitch () { }
	public static void End () { }
	public static void TurboQuit () { }
}
