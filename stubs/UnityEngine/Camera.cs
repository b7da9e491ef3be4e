// Stand-in for the Unity engine: cameras (no image is drawn), with the perspective maths the scripts read.

namespace UnityEngine {

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
		public int cullingMask = -1;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		/// <summary>
		/// Here this is read-only and is worked out from pixelRect on every read. Unity's
		/// Camera.aspect can also be set, which overrides the screen ratio until it is reset.
		/// </summary>
		public float aspect { get { Rect p = pixelRect; return p.height > 0 ? p.width / p.height : 1; } }

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay (Vector3 position) {
			Rect p = pixelRect;
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = ((position.x - p.x) / p.width * 2 - 1) * t * aspect;
			float y = ((position.y - p.y) / p.height * 2 - 1) * t;
			Vector3 dir = transform.rotation * new Vector3(x, y, 1);
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect p = pixelRect;
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = Mathf.Abs(l.z) > 1e-6f ? l.z : 1e-6f;
			float x = l.x / (z * t * aspect), y = l.y / (z * t);
			return new Vector3(p.x + (x + 1) * 0.5f * p.width, p.y + (y + 1) * 0.5f * p.height, l.z);
		}
	}

	public static class GeometryUtility {
		// The six planes of a camera's view, normals pointing inwards: left, right, bottom, top, near, far.
		public static Plane[] CalculateFrustumPlanes (Camera camera) {
			Transform t = camera.transform;
			Vector3 pos = t.position, f = t.forward, u = t.up, r = t.right;
			float ty = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), tx = ty * camera.aspect;
			return new Plane[] {
				new Plane(Vector3.Cross(u, f + r * -tx), pos),
				new Plane(Vector3.Cross(f + r * tx, u), pos),
				new Plane(Vector3.Cross(f + u * -ty, r), pos),
				new Plane(Vector3.Cross(r, f + u * ty), pos),
				new Plane(f, pos + f * camera.nearClipPlane),
				new Plane(-f, pos + f * camera.farClipPlane)
			};
		}

		public static bool TestPlanesAABB (Plane[] planes, Bounds bounds) {
			foreach (Plane plane in planes) {
				Vector3 n = plane.normal, e = bounds.extents;
				float reach = Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z;
				if (plane.GetDistanceToPoint(bounds.center) + reach < 0) return false;
			}
			return true;
		}
	}
}
