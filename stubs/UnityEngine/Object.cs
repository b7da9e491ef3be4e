// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and their rules.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";

		public string name {
			get { Component c = this as Component; return c != null ? c.gameObject.objectName : objectName; }
			set { Component c = this as Component; if (c != null) c.gameObject.objectName = value; else objectName = value; }
		}

		static bool IsNull (Object o) { return (object)o == null || o.destroyed; }
		public static bool operator == (Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull(o); }
		public override bool Equals (object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode () { return base.GetHashCode(); }
		public override string ToString () { return name + " (" + GetType().Name + ")"; }

		public static void Destroy (Object obj) { Destroy(obj, 0); }
		public static void Destroy (Object obj, float t) {
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj, Time.time + t);
		}

		public static Object Instantiate (Object original) { return Engine.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, true, position, rotation); }

		public static Object[] FindObjectsOfType (Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
	}

	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool active = true;
		[NonSerialized] internal bool template;
		[NonSerialized] Transform t;
		/// <summary>
		/// A plain field here, so any string is stored; Unity's tag setter throws for a tag that is
		/// not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this("New Game Object") { }
		public GameObject (string name, params Type[] components) {
			this.name = name;
			Engine.Register(this);
			t = new Transform();
			Attach(t);
			foreach (Type type in components) AddComponent(type);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (t.parent == null || t.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			if (active == value) return;
			List<Behaviour> before = Engine.LiveBehaviours(this);
			active = value;
			Engine.ActiveChanged(before, Engine.LiveBehaviours(this));
		}

		internal void Attach (Component c) {
			c.go = this;
			components.Add(c);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new Type[] { r.m_Type0, r.m_Type1 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			Component c = (Component)Activator.CreateInstance(type, true);
			Engine.SerializerDefaults(c);
			Attach(c);
			Engine.Added(c);
			return c;
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T> () where T : Component {
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T) list.Add((T)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T> () where T : Component { return t.ComponentInChildren<T>(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public void SendMessage (string methodName) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage (string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		public static GameObject Find (string name) {
			if (name.Contains("/")) {
				foreach (GameObject go in Engine.SceneObjects()) {
					if (go.transform.parent != null || !go.activeInHierarchy) continue;
					string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
					if (go.name != parts[0]) continue;
					Transform found = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
					if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.SceneObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined simply matches nothing here, giving null from this method and
		/// an empty array from FindGameObjectsWithTag, where Unity throws for such a tag in both.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { GameObject[] all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects()) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag (string tag) { return go.tag == tag; }
		public T GetComponent<T> () where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T> () where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T> () where T : Component { return go.GetComponentInChildren<T>(); }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Camera camera { get { return go.camera; } }
		public AudioSource audio { get { return go.audio; } }
		public Collider collider { get { return go.collider; } }
		public Animation animation { get { return go.animation; } }
		public GUIText guiText { get { return go.guiText; } }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				List<Behaviour> before = Engine.LiveBehaviours(go);
				isEnabled = value;
				Engine.ActiveChanged(before, Engine.LiveBehaviours(go));
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal Coroutine waitFor;
		internal bool done;
		internal int steppedFrame = -1;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void Invoke (string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public static void print (object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0, m_Type1;
		/// <summary>
		/// Only the one-type constructor exists here, so m_Type1 gets a value only by assigning it
		/// directly; Unity also has two- and three-type constructors.
		/// </summary>
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
