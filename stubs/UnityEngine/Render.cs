// Stand-in for the Unity engine: render data. Renderers, materials, meshes and texts hold what the
// scripts set and read back; no image is drawn.
using System.Collections.Generic;

namespace UnityEngine {

	public class Shader : Object {
		/// <summary>
		/// Any name gives a new Shader here, where Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find (string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Texture : Object { }

	public class RenderTexture : Texture {
		public int width, height;
	}

	public static class Graphics {
		/// <summary>
		/// Does nothing here; Unity draws source into dest through the material.
		/// </summary>
		public static void Blit (Texture source, RenderTexture dest, Material mat) { }
	}

	public class Material : Object {
		public Shader shader;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material (Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material (Material source) {
			name = source.name;
			shader = source.shader;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
		public void SetColor (string name, Color value) { colors[name] = value; }
		public Color GetColor (string name) { Color v; return colors.TryGetValue(name, out v) ? v : Color.white; }
		public void SetTexture (string name, Texture value) { textures[name] = value; }
		public Texture GetTexture (string name) { Texture v; return textures.TryGetValue(name, out v) ? v : null; }
		public void SetTextureOffset (string name, Vector2 offset) { offsets[name] = offset; }
		public Vector2 GetTextureOffset (string name) { Vector2 v; return offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		bool instanced;

		public Material sharedMaterial {
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new Material[] { value }; instanced = false; }
		}
		// The engine's copy for this renderer alone, made on the first read.
		public Material[] materials {
			get {
				if (!instanced) {
					Material[] copies = new Material[sharedMaterials.Length];
					for (int i = 0; i < copies.Length; i++) {
						copies[i] = new Material(sharedMaterials[i] ?? new Material((Shader)null));
						copies[i].name = copies[i].name + " (Instance)";
					}
					sharedMaterials = copies;
					instanced = true;
				}
				return sharedMaterials;
			}
			set { sharedMaterials = value; instanced = true; }
		}
		public Material material {
			get {
				if (sharedMaterials.Length == 0) sharedMaterials = new Material[] { new Material((Shader)null) };
				return materials[0];
			}
			set { sharedMaterials = new Material[] { value }; instanced = true; }
		}
		public Bounds bounds {
			get {
				MeshFilter f = GetComponent<MeshFilter>();
				Bounds local = f != null && f.sharedMesh != null && f.sharedMesh.vertices.Length > 0 ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				Bounds b = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(local.center + Vector3.Scale(local.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer {
		internal List<Vector3> positions = new List<Vector3>();
		public void SetVertexCount (int count) {
			while (positions.Count < count) positions.Add(Vector3.zero);
			if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
		}
		public void SetPosition (int index, Vector3 position) { positions[index] = position; }
	}

	public class TrailRenderer : Renderer {
		public float time = 5;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Vector4[] tangents = new Vector4[0];
		public Vector3[] normals = new Vector3[0];

		public Bounds bounds {
			get {
				if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
				Bounds b = new Bounds(vertices[0], Vector3.zero);
				foreach (Vector3 v in vertices) b.Encapsulate(v);
				return b;
			}
		}


		// Each vertex's normal is the mean of the normals of the triangles it belongs to.
		public void RecalculateNormals () {
			Vector3[] n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3) {
				Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
				Vector3 face = Vector3.Cross(b - a, c - a);
				n[triangles[i]] += face; n[triangles[i + 1]] += face; n[triangles[i + 2]] += face;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
		bool instanced;

		// The filter's own copy, made on the first read; an empty mesh where there is none.
		public Mesh mesh {
			get {
				if (!instanced) {
					Mesh copy = new Mesh();
					if (sharedMesh != null) {
						copy.name = sharedMesh.name + " Instance";
						copy.vertices = (Vector3[])sharedMesh.vertices.Clone();
						copy.triangles = (int[])sharedMesh.triangles.Clone();
						copy.uv = (Vector2[])sharedMesh.uv.Clone();
						copy.colors = (Color[])sharedMesh.colors.Clone();
						copy.tangents = (Vector4[])sharedMesh.tangents.Clone();
						copy.normals = (Vector3[])sharedMesh.normals.Clone();
					}
					sharedMesh = copy;
					instanced = true;
				}
				return sharedMesh;
			}
			set { sharedMesh = value; instanced = true; }
		}
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component {
		public string text = "";
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	// Plays no clip: it counts as playing for its length (set by the host) after Play.
	public class Animation : Behaviour {
		public float length = 1;
		float startedAt = float.NegativeInfinity;
		public bool isPlaying { get { return Time.time - startedAt < length; } }
		public bool Play () { startedAt = Time.time; return true; }
	}
}
