// The host's part: sets up the engine stand-in with this game's scenes (in build order) and prefabs,
// and gives the scene builders a few short helpers. The scripts do the rest.
using UnityEngine;

public static class World {
	public static readonly string[] SceneNames = { "Intro", "Bedroom", "TitleScreen", "Tutorial", "LoadMusic", "Glitch", "End", "TurboQuit" };

	// Empties the engine and registers every scene and prefab; the tests call it too.
	public static void Setup () {
		Engine.Reset();
		Engine.RegisterScene("Intro", Scenes.Intro);
		Engine.RegisterScene("Bedroom", Scenes.Bedroom);
		Engine.RegisterScene("TitleScreen", Scenes.TitleScreen);
		Engine.RegisterScene("Tutorial", Scenes.Tutorial);
		Engine.RegisterScene("LoadMusic", MainLevel.Build);
		Engine.RegisterScene("Glitch", Scenes.Glitch);
		Engine.RegisterScene("End", Scenes.End);
		Engine.RegisterScene("TurboQuit", Scenes.TurboQuit);
		Engine.RegisterPrefab("Player", Prefabs.Player);
		Engine.RegisterPrefab("Menu", Prefabs.Menu);
		Engine.RegisterPrefab("Arrow", Prefabs.Arrow);
	}

	// An empty object, under a parent where one is given, at a local position.
	public static GameObject Obj (string name, Transform parent, Vector3 localPosition) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static GameObject Obj (string name, Transform parent) { return Obj(name, parent, Vector3.zero); }

	// A visible object: a blank mesh and a blank material of its own.
	public static GameObject Visible (string name, Transform parent, Vector3 localPosition) {
		GameObject go = Obj(name, parent, localPosition);
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		go.AddComponent<MeshRenderer>().sharedMaterial = Blank(name);
		return go;
	}

	// A solid (or trigger) box with a renderer.
	public static GameObject Box (string name, Transform parent, Vector3 localPosition, Vector3 size, bool trigger) {
		GameObject go = Visible(name, parent, localPosition);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	// A text in the world, as the scripts' TextMesh read-outs are.
	public static TextMesh Text (string name, Transform parent, Vector3 localPosition, string text) {
		TextMesh t = Obj(name, parent, localPosition).AddComponent<TextMesh>();
		t.renderer.sharedMaterial = Blank(name);
		t.text = text;
		return t;
	}

	public static Material Blank (string name) {
		Material m = new Material(Shader.Find("Diffuse"));
		m.name = name;
		return m;
	}

	// A blank clip standing for an imported sound file.
	public static AudioClip Clip (string name, float length) { return new AudioClip(name, length); }

	public static T Add<T> (GameObject go) where T : Component { return go.AddComponent<T>(); }
}
