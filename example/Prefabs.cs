// The host's part: the prefabs that Resources.Load hands to Game and PlayerScript.
using UnityEngine;

public static class Prefabs {
	public static GameObject Player () { return World.Obj("Player", null); }
	public static GameObject Menu () { return World.Obj("Menu", null); }
	public static GameObject Arrow () { return World.Obj("Arrow", null); }
}
