// Stand-in for the Unity engine: its runtime. The host registers scenes and prefabs, loads a scene
// and runs frames; this class keeps the objects, sends the messages and runs coroutines and Invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		class Invocation { public MonoBehaviour owner; public string method; public float at; public float repeat; }

		static List<GameObject> objects = new List<GameObject>();
		static List<Behaviour> behaviours = new List<Behaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static List<Component> pendingWake = new List<Component>();
		static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int building, templates, pendingLoad = -1;
		static float fixedTime;
		internal static bool inFixedStep;

		// Set by Application.Quit; the host stops on it.
		public static bool quitRequested;
		// Scripts' exceptions are logged and play goes on, as in the engine; they are counted here.
		public static int exceptions;
		// Whether the frame just run ended with a scene load.
		public static bool LoadedThisFrame { get; private set; }

		// --- what the host calls ---

		public static void RegisterScene (string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void RegisterPrefab (string name, Func<GameObject> build) { prefabBuilders[name] = build; }

		// Empties the world: objects, scenes, prefabs, time and input (not the scripts' own statics).
		public static void Reset () {
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); pendingWake.Clear();
			prefabBuilders.Clear(); prefabs.Clear(); scenes.Clear();
			building = 0; templates = 0; pendingLoad = -1; fixedTime = 0; quitRequested = false; exceptions = 0;
			Time.Reset(); Input.Reset(); Screen.Reset(); Application.Reset(); Physics.Reset();
			// Every reset seeds Random with 1, so repeated runs draw the same numbers. Unity seeds
			// its generator differently at each start.
			Random.seed = 1;
			QualitySettings.vSyncCount = 0; QualitySettings.antiAliasing = 0; RenderSettings.fog = false;
		}

		// Loads a scene at once (the host's first load).
		public static void LoadScene (string name) {
			Application.LoadLevel(name);
			DoLoad();
		}

		// Builds objects as a scene or a prefab is built: Awake and OnEnable wait until the outermost build ends.
		public static void BeginBuild () { building++; }
		public static void EndBuild () {
			if (--building > 0) return;
			List<Component> wake = new List<Component>(pendingWake);
			pendingWake.Clear();
			foreach (Component c in wake) Wake(c);
		}

		public static void Frame () {
			LoadedThisFrame = false;
			Input.NextFrame();
			Time.NextFrame();
			RunStarts();
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f) {
				fixedTime -= Time.fixedDeltaTime;
				inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				inFixedStep = false;
			}
			Broadcast("Update");
			RunCoroutines();
			RunInvokes();
			Broadcast("LateUpdate");
			RunDestroys();
			if (pendingLoad >= 0) DoLoad();
		}

		// --- objects ---

		internal static void Register (GameObject go) {
			if (templates > 0) go.template = true;
			else objects.Add(go);
		}

		internal static List<GameObject> SceneObjects () {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects) if (!go.destroyed) list.Add(go);
			return list;
		}

		internal static Object LoadPrefab (string name) {
			GameObject go;
			if (prefabs.TryGetValue(name, out go)) return go;
			Func<GameObject> build;
			if (!prefabBuilders.TryGetValue(name, out build)) return null;
			templates++;
			try { go = build(); } finally { templates--; }
			prefabs[name] = go;
			return go;
		}

		internal static void Added (Component c) {
			if (c.go.template) return;
			Behaviour b = c as Behaviour;
			if (b != null) behaviours.Add(b);
			if (building > 0) pendingWake.Add(c);
			else Wake(c);
		}

		static void Wake (Component c) {
			MonoBehaviour m = c as MonoBehaviour;
			if (c.destroyed || !c.go.activeInHierarchy) return;
			if (m != null && !m.awoken) {
				m.awoken = true;
				Call(m, "Awake", null, false);
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !c.destroyed) Call(b, "OnEnable", null, false);
		}

		// The behaviours that are enabled on an active object, in and under a game object.
		internal static List<Behaviour> LiveBehaviours (GameObject go) {
			List<Behaviour> list = new List<Behaviour>();
			if (go.template || building > 0) return list;
			Collect(go, list);
			return list;
		}
		static void Collect (GameObject go, List<Behaviour> list) {
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components) {
				Behaviour b = c as Behaviour;
				if (b != null && b.enabled && !b.destroyed) list.Add(b);
			}
			foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
		}

		internal static void ActiveChanged (List<Behaviour> before, List<Behaviour> after) {
			foreach (Behaviour b in before) if (!after.Contains(b)) Call(b, "OnDisable", null, false);
			foreach (Behaviour b in after) {
				if (before.Contains(b)) continue;
				MonoBehaviour m = b as MonoBehaviour;
				if (m != null && !m.awoken) { m.awoken = true; Call(m, "Awake", null, false); }
				Call(b, "OnEnable", null, false);
			}
			foreach (Coroutine co in coroutines) if (!co.owner.go.activeInHierarchy) co.done = true;
		}

		internal static void QueueDestroy (Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		static void RunDestroys () {
			List<KeyValuePair<Object, float>> due = destroys.FindAll(d => d.Value <= Time.time);
			destroys.RemoveAll(d => d.Value <= Time.time);
			foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
		}

		internal static void DestroyNow (Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			// Destroying a Transform here takes down its whole game object. Unity refuses to
			// destroy a Transform component and logs an error instead.
			if (go == null && obj is Transform) go = ((Component)obj).gameObject;
			if (go != null) {
				// Only OnDisable is sent before the object is marked destroyed. No OnDestroy is
				// called here, whereas Unity calls OnDestroy on each destroyed script that has
				// woken.
				foreach (Behaviour b in LiveBehaviours(go)) Call(b, "OnDisable", null, false);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				MarkDestroyed(go);
				return;
			}
			Component c = obj as Component;
			if (c != null) {
				Behaviour b = c as Behaviour;
				if (b != null && b.enabled && c.go.activeInHierarchy) Call(b, "OnDisable", null, false);
				c.destroyed = true;
				c.go.components.Remove(c);
				if (b != null) behaviours.Remove(b);
			} else obj.destroyed = true;
		}

		static void MarkDestroyed (GameObject go) {
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) {
				c.destroyed = true;
				if (c is Behaviour) behaviours.Remove((Behaviour)c);
			}
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		// --- Instantiate: copies the hierarchy, its serialized fields, and points inner references at the copies ---

		internal static Object Clone (Object original, bool placed, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			BeginBuild();
			GameObject copy;
			try {
				copy = CopyObject(source, null, map);
				copy.name = source.name + "(Clone)";
				if (placed) {
					copy.transform.position = position;
					copy.transform.rotation = rotation;
				} else {
					copy.transform.position = source.transform.position;
					copy.transform.rotation = source.transform.rotation;
				}
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			} finally {
				EndBuild();
			}
			return map[original];
		}

		static GameObject CopyObject (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parentT = parent;
			if (parent != null) parent.children.Add(go.transform);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyObject(child.gameObject, go.transform, map);
			foreach (Component c in go.components) if (!(c is Transform)) Added(c);
			return go;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (Attribute.IsDefined(f, typeof(NonSerializedAttribute))) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					// Instances of plain serializable classes are shared by reference between the
					// original and the copy, where Unity gives the copy its own deep copy. Fields
					// whose types Unity does not serialize, such as dictionaries, are also carried
					// over here by reference, where Unity would leave them at the clone's initial
					// value.
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue (object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (o != null) { Object c; return map.TryGetValue(o, out c) ? c : o; }
			Array a = value as Array;
			if (a != null) {
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType) {
				IList n = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in list) n.Add(CopyValue(e, map));
				return n;
			}
			return value;
		}

		// The engine's serializer gives a new component empty strings, arrays and lists where a public field is null.
		internal static void SerializerDefaults (Component c) {
			if (c.GetType().Assembly == typeof(Object).Assembly) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(c) != null || f.IsInitOnly) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
				else if (t == typeof(AnimationCurve)) f.SetValue(c, new AnimationCurve());
			}
		}

		// --- messages ---

		static MethodInfo Find (Type type, string name) {
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		internal static object Call (Component c, string name, object arg, bool hasArg) {
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return null;
			try {
				object result = m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { hasArg ? arg : null } : null);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine);
				return result;
			} catch (TargetInvocationException e) {
				exceptions++;
				Debug.LogError(e.InnerException);
			}
			return null;
		}

		internal static void SendMessage (GameObject go, string name, object arg, bool hasArg) {
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && c is MonoBehaviour) Call(c, name, arg, hasArg);
		}

		// Sends a message to every enabled, started behaviour on an active object.
		static void Broadcast (string name) {
			foreach (Behaviour b in behaviours.ToArray()) {
				MonoBehaviour m = b as MonoBehaviour;
				if (m == null || !m.started || m.destroyed || !m.enabled || !m.go.activeInHierarchy) continue;
				Call(m, name, null, false);
			}
		}

		static void RunStarts () {
			while (true) {
				List<MonoBehaviour> due = new List<MonoBehaviour>();
				foreach (Behaviour b in behaviours) {
					MonoBehaviour m = b as MonoBehaviour;
					if (m != null && !m.started && m.awoken && m.enabled && !m.destroyed && m.go.activeInHierarchy) due.Add(m);
				}
				if (due.Count == 0) return;
				foreach (MonoBehaviour m in due) {
					m.started = true;
					if (!m.destroyed) Call(m, "Start", null, false);
				}
			}
		}

		// --- coroutines and Invoke ---

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step (Coroutine co) {
			co.steppedFrame = Time.frameCount;
			try {
				if (!co.routine.MoveNext()) { co.done = true; return; }
			} catch (Exception e) {
				exceptions++;
				Debug.LogError(e);
				co.done = true;
				return;
			}
			object y = co.routine.Current;
			co.waitFor = y as Coroutine;
			WaitForSeconds w = y as WaitForSeconds;
			// Any other yielded value resumes at the next frame's coroutine pass. This includes
			// WaitForEndOfFrame, which Unity resumes later in the same frame.
			co.resumeAt = w != null ? Time.time + w.seconds : 0;
		}

		static void RunCoroutines () {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || co.steppedFrame == Time.frameCount) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (co.waitFor != null && !co.waitFor.done) continue;
				if (Time.time < co.resumeAt) continue;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke (MonoBehaviour owner, string method, float time, float repeat) {
			Invocation i = new Invocation();
			i.owner = owner; i.method = method; i.at = Time.time + time; i.repeat = repeat;
			invokes.Add(i);
		}

		static void RunInvokes () {
			foreach (Invocation i in invokes.ToArray()) {
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.at > Time.time) continue;
				if (i.repeat > 0) i.at += i.repeat;
				else invokes.Remove(i);
				Call(i.owner, i.method, null, false);
			}
		}

		// --- scenes ---

		internal static int SceneIndex (string name) { return scenes.FindIndex(s => s.Key == name); }

		internal static bool RequestLoad (int index) {
			if (index < 0 || index >= scenes.Count) return false;
			pendingLoad = index;
			return true;
		}

		static void DoLoad () {
			int index = pendingLoad;
			pendingLoad = -1;
			if (index < 0) return;
			LoadedThisFrame = true;
			// The old scene's objects are dropped with neither OnDisable nor OnDestroy sent,
			// though Unity sends both when a scene unloads.
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null) MarkDestroyed(go);
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
			destroys.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Time.LevelLoaded();
			fixedTime = 0;
			BeginBuild();
			try { scenes[index].Value(); } finally { EndBuild(); }
			foreach (Behaviour b in behaviours.ToArray())
				if (b is MonoBehaviour && ((MonoBehaviour)b).awoken && !b.destroyed) Call(b, "OnLevelWasLoaded", index, true);
		}
	}
}
