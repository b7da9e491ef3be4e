// Replaces the tween library the scripts call: a small version written from its callers, with only the calls they make.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Each tween is an iTween component on its target: it runs in Update on scaled time and removes itself when done.
public class iTween : MonoBehaviour {
	public enum EaseType { easeOutExpo, easeInOutSine, easeOutCirc, easeInOutExpo, linear, easeInOutQuad, easeOutSine, easeInSine }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Rotate, Scale, Punch, Fade, Value }
	const string cameraFadeName = "iTween Camera Fade";

	// Not serialized, so a copy made by Instantiate is not ready and removes itself.
	[System.NonSerialized] bool ready, stopped, add, local;
	[System.NonSerialized] Kind kind;
	[System.NonSerialized] Vector3 start, end, last;
	[System.NonSerialized] Material[] materials;
	[System.NonSerialized] float[] alphaStart, alphaEnd;
	[System.NonSerialized] float time, elapsed;
	[System.NonSerialized] string ease, tweenName, onUpdate, onComplete;
	[System.NonSerialized] GameObject onCompleteTarget;
	[System.NonSerialized] LoopType loopType;

	public static Hashtable Hash (params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// --- position, rotation (euler degrees) and scale ---

	public static void MoveTo (GameObject target, Hashtable args) {
		iTween t = Make(target, args, Kind.Move);
		if (t == null) return;
		t.start = t.Read();
		t.end = Given(args, "position", t.start, false, t.local);
	}
	public static void MoveFrom (GameObject target, Hashtable args) {
		iTween t = Make(target, args, Kind.Move);
		if (t == null) return;
		t.end = t.Read();
		t.start = Given(args, "position", t.end, false, t.local);
		t.Apply(0);
	}
	public static void MoveAdd (GameObject target, Hashtable args) { MakeAdd(target, args, Kind.Move); }

	public static void RotateTo (GameObject target, Hashtable args) {
		iTween t = Make(target, args, Kind.Rotate);
		if (t == null) return;
		t.start = t.Read();
		t.end = Nearest(t.start, Given(args, "rotation", t.start, true, t.local));
	}
	public static void RotateFrom (GameObject target, Hashtable args) {
		iTween t = Make(target, args, Kind.Rotate);
		if (t == null) return;
		Vector3 now = t.Read();
		t.start = Given(args, "rotation", now, true, t.local);
		t.end = Nearest(t.start, now);
		t.Apply(0);
	}
	public static void RotateAdd (GameObject target, Hashtable args) { MakeAdd(target, args, Kind.Rotate); }

	// Called every frame: turns the rotation a step toward the target, a fraction of the way given by deltaTime over time.
	public static void RotateUpdate (GameObject target, Hashtable args) {
		if (target == null) return;
		bool local = IsLocal(args);
		Transform tr = target.transform;
		Vector3 now = local ? tr.localEulerAngles : tr.eulerAngles;
		Vector3 goal = Given(args, "rotation", now, true, local);
		float time = Number(args, "time", 1);
		float f = time > 0 ? Mathf.Clamp01(Time.deltaTime / time) : 1;
		Vector3 v = new Vector3(Mathf.LerpAngle(now.x, goal.x, f), Mathf.LerpAngle(now.y, goal.y, f), Mathf.LerpAngle(now.z, goal.z, f));
		if (local) tr.localEulerAngles = v;
		else tr.eulerAngles = v;
	}

	public static void ScaleAdd (GameObject target, Hashtable args) { MakeAdd(target, args, Kind.Scale); }

	// Shakes the scale and ends on the original; a new punch on a punching object keeps the first original.
	public static void PunchScale (GameObject target, Vector3 amount, float time) {
		iTween t = Make(target, Hash("time", time), Kind.Punch);
		if (t == null) return;
		t.start = target.transform.localScale;
		t.end = amount;
		iTween[] running = target.GetComponents<iTween>();
		for (int i = 0; i < running.Length; i++) {
			if (running[i] == t || running[i].kind != Kind.Punch || running[i].stopped) continue;
			t.start = running[i].start;
			running[i].Stop();
		}
	}

	// --- alpha of the target's (and its children's) renderer materials ---

	public static void FadeTo (GameObject target, Hashtable args) {
		MakeFade(target, args, Number(args, "alpha", Number(args, "amount", 0)), false);
	}
	public static void FadeFrom (GameObject target, float alpha, float time) {
		MakeFade(target, Hash("time", time), alpha, true);
	}

	// One full-screen fade object, clear at first.
	public static void CameraFadeAdd () {
		if (GameObject.Find(cameraFadeName) != null) return;
		GameObject fade = new GameObject(cameraFadeName);
		MeshRenderer r = fade.AddComponent<MeshRenderer>();
		r.material.color = new Color(0, 0, 0, 0);
	}
	public static void CameraFadeTo (Hashtable args) {
		MakeFade(GameObject.Find(cameraFadeName), args, Number(args, "amount", 1), false);
	}

	// --- a float sent each frame to the target's "onupdate" method ---

	public static void ValueTo (GameObject target, Hashtable args) {
		iTween t = Make(target, args, Kind.Value);
		if (t == null) return;
		t.start = new Vector3(Number(args, "from", 0), 0, 0);
		t.end = new Vector3(Number(args, "to", 0), 0, 0);
	}

	public static void StopByName (string name) {
		iTween[] all = (iTween[])FindObjectsOfType(typeof(iTween));
		for (int i = 0; i < all.Length; i++)
			if (all[i].tweenName == name && !all[i].stopped) all[i].Stop();
	}

	// --- making tweens ---

	static iTween Make (GameObject target, Hashtable args, Kind kind) {
		if (target == null) return null;
		iTween t = target.AddComponent<iTween>();
		t.ready = true;
		t.kind = kind;
		t.time = Number(args, "time", 1);
		t.local = IsLocal(args);
		object e = args["easetype"] != null ? args["easetype"] : args["easeType"];
		t.ease = e != null ? e.ToString() : "linear";
		t.loopType = args["looptype"] is LoopType ? (LoopType)args["looptype"] : LoopType.none;
		t.tweenName = args["name"] as string;
		t.onUpdate = args["onupdate"] as string;
		t.onComplete = args["oncomplete"] as string;
		t.onCompleteTarget = args["oncompletetarget"] as GameObject;
		if (t.onCompleteTarget == null) t.onCompleteTarget = target;
		return t;
	}

	static void MakeAdd (GameObject target, Hashtable args, Kind kind) {
		iTween t = Make(target, args, kind);
		if (t == null) return;
		t.add = true;
		t.end = Given(args, "amount", Vector3.zero, false, t.local);
	}

	static void MakeFade (GameObject target, Hashtable args, float alpha, bool from) {
		iTween t = Make(target, args, Kind.Fade);
		if (t == null) return;
		List<Material> list = new List<Material>();
		Collect(target.transform, list);
		t.materials = list.ToArray();
		t.alphaStart = new float[list.Count];
		t.alphaEnd = new float[list.Count];
		for (int i = 0; i < list.Count; i++) {
			t.alphaStart[i] = from ? alpha : list[i].color.a;
			t.alphaEnd[i] = from ? list[i].color.a : alpha;
		}
		if (from) t.Apply(0);
	}

	static void Collect (Transform tr, List<Material> list) {
		Renderer[] renderers = tr.GetComponents<Renderer>();
		for (int i = 0; i < renderers.Length; i++) list.Add(renderers[i].material);
		foreach (Transform child in tr) Collect(child, list);
	}

	// --- reading the arguments ---

	static float Number (Hashtable args, string key, float fallback) {
		return args[key] != null ? System.Convert.ToSingle(args[key]) : fallback;
	}

	static bool IsLocal (Hashtable args) {
		return args["islocal"] is bool && (bool)args["islocal"];
	}

	// The vector under key (a Vector3, or a Transform's position or angles), then any x, y, z given.
	static Vector3 Given (Hashtable args, string key, Vector3 v, bool angles, bool local) {
		object o = args[key];
		Transform tr = o as Transform;
		if (o is Vector3) v = (Vector3)o;
		else if (tr != null) {
			if (angles) v = local ? tr.localEulerAngles : tr.eulerAngles;
			else v = local ? tr.localPosition : tr.position;
		}
		v.x = Number(args, "x", v.x);
		v.y = Number(args, "y", v.y);
		v.z = Number(args, "z", v.z);
		return v;
	}

	// The angles equal to 'to' that lie nearest 'from', so a turn takes the short way.
	static Vector3 Nearest (Vector3 from, Vector3 to) {
		return new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
	}

	// --- running ---

	void Update () {
		if (!ready) { Destroy(this); return; }
		if (stopped) return;
		elapsed += Time.deltaTime;
		bool done = time <= 0 || (loopType == LoopType.none && elapsed >= time - 0.0001f);
		float p;
		if (done) p = 1;
		else if (loopType == LoopType.pingPong) p = Mathf.PingPong(elapsed / time, 1);
		else if (loopType == LoopType.loop) p = Mathf.Repeat(elapsed / time, 1);
		else p = elapsed / time;
		Apply(p);
		if (!done) return;
		Stop();
		if (onComplete != null && onCompleteTarget != null) onCompleteTarget.SendMessage(onComplete);
	}

	void Stop () {
		stopped = true;
		Destroy(this);
	}

	void Apply (float p) {
		float e = Ease(ease, p);
		if (kind == Kind.Value) {
			float v = start.x + (end.x - start.x) * e;
			if (onUpdate != null) gameObject.SendMessage(onUpdate, v);
		} else if (kind == Kind.Fade) {
			for (int i = 0; i < materials.Length; i++) {
				Color c = materials[i].color;
				c.a = alphaStart[i] + (alphaEnd[i] - alphaStart[i]) * e;
				materials[i].color = c;
			}
		} else if (kind == Kind.Punch) {
			// A shake that dies away and is exactly zero at the end.
			transform.localScale = start + end * (Mathf.Sin(p * Mathf.PI * 4) * (1 - p));
		} else if (add) {
			// Adds the step since the last frame, so other changes to the object are kept.
			Vector3 v = end * e;
			Write(Read() + v - last);
			last = v;
		} else {
			Write(start + (end - start) * e);
		}
	}

	Vector3 Read () {
		if (kind == Kind.Move) return local ? transform.localPosition : transform.position;
		if (kind == Kind.Rotate) return local ? transform.localEulerAngles : transform.eulerAngles;
		return transform.localScale;
	}

	void Write (Vector3 v) {
		if (kind == Kind.Move) {
			if (local) transform.localPosition = v;
			else transform.position = v;
		} else if (kind == Kind.Rotate) {
			if (local) transform.localEulerAngles = v;
			else transform.eulerAngles = v;
		} else transform.localScale = v;
	}

	// --- eases: t from 0 to 1 gives 0 to 1 ---

	static float Ease (string name, float t) {
		if (t <= 0) return 0;
		if (t >= 1) return 1;
		switch (name) {
			case "easeInSine": return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case "easeOutSine": return Mathf.Sin(t * Mathf.PI / 2);
			case "easeInOutSine": return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
			case "easeInOutQuad": return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
			case "easeOutExpo": return 1 - Mathf.Pow(2, -10 * t);
			case "easeInOutExpo": return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, 10 - 20 * t)) / 2;
			case "easeOutCirc": return Mathf.Sqrt(1 - (t - 1) * (t - 1));
			// A sine that overshoots and dies away onto 1.
			case "easeOutElastic": return Mathf.Pow(2, -10 * t) * Mathf.Sin((10 * t - 0.75f) * (2 * Mathf.PI / 3)) + 1;
			default: return t;
		}
	}
}
