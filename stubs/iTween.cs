// Replacement for the tween library (placeholder until its issue).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutExpo, easeInOutSine, easeOutCirc, easeInOutExpo, linear, easeInOutQuad, easeOutSine, easeInSine }
	public enum LoopType { none, loop, pingPong }

	public static Hashtable Hash (params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}
	public static void MoveTo (GameObject target, Hashtable args) { }
	public static void MoveFrom (GameObject target, Hashtable args) { }
	public static void MoveAdd (GameObject target, Hashtable args) { }
	public static void RotateTo (GameObject target, Hashtable args) { }
	public static void RotateFrom (GameObject target, Hashtable args) { }
	public static void RotateAdd (GameObject target, Hashtable args) { }
	public static void RotateUpdate (GameObject target, Hashtable args) { }
	public static void ScaleAdd (GameObject target, Hashtable args) { }
	public static void PunchScale (GameObject target, Vector3 amount, float time) { }
	public static void FadeTo (GameObject target, Hashtable args) { }
	public static void FadeFrom (GameObject target, float alpha, float time) { }
	public static void ValueTo (GameObject target, Hashtable args) { }
	public static void StopByName (string name) { }
	public static void CameraFadeAdd () { }
	public static void CameraFadeTo (Hashtable args) { }
}
