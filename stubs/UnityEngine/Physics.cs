// Stand-in for the Unity engine: plain physics. Rays and overlaps against box and sphere colliders,
// simple rigid-body integration with push-out, and trigger messages.
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collider : Component {
		public bool isTrigger;
		public bool enabled = true;
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		// Nearest entry of a ray that starts outside; false where it misses or starts inside.
		internal virtual bool Ray (Vector3 origin, Vector3 dir, out float distance, out Vector3 normal) { distance = 0; normal = Vector3.zero; return false; }
		// The point of this collider nearest to p, and whether p lies inside it.
		internal virtual Vector3 Closest (Vector3 p, out bool inside, out Vector3 insideNormal) { inside = false; insideNormal = Vector3.up; return p; }
		internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		Vector3 Half { get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(s.x * size.x), Mathf.Abs(s.y * size.y), Mathf.Abs(s.z * size.z)) * 0.5f; } }
		Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		internal override bool Ray (Vector3 origin, Vector3 dir, out float distance, out Vector3 normal) {
			distance = 0; normal = Vector3.zero;
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (origin - WorldCenter), d = inv * dir, h = Half;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(d[i]) < 1e-9f) {
					if (o[i] < -h[i] || o[i] > h[i]) return false;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmin < 0 || axis < 0) return false;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1 : 1;
			normal = transform.rotation * n;
			distance = tmin;
			return true;
		}

		internal override Vector3 Closest (Vector3 p, out bool inside, out Vector3 insideNormal) {
			Quaternion rot = transform.rotation;
			Vector3 l = Quaternion.Inverse(rot) * (p - WorldCenter), h = Half, c = l;
			inside = true;
			for (int i = 0; i < 3; i++) {
				if (c[i] < -h[i]) { c[i] = -h[i]; inside = false; }
				if (c[i] > h[i]) { c[i] = h[i]; inside = false; }
			}
			insideNormal = Vector3.up;
			if (inside) {
				// Out through the nearest face.
				float best = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
					for (int s = -1; s <= 1; s += 2) {
						float gap = h[i] - s * l[i];
						if (gap < best) {
							best = gap;
							Vector3 n = Vector3.zero; n[i] = s;
							insideNormal = rot * n;
							c = l; c[i] = s * h[i];
						}
					}
			}
			return WorldCenter + rot * c;
		}

		internal override Bounds WorldBounds {
			get {
				Bounds b = new Bounds(WorldCenter, Vector3.zero);
				Vector3 h = Half;
				for (int i = 0; i < 8; i++)
					b.Encapsulate(WorldCenter + transform.rotation * new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				return b;
			}
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }

		internal override bool Ray (Vector3 origin, Vector3 dir, out float distance, out Vector3 normal) {
			distance = 0; normal = Vector3.zero;
			Vector3 oc = origin - WorldCenter;
			float r = WorldRadius, b = Vector3.Dot(oc, dir), c = oc.sqrMagnitude - r * r;
			if (c <= 1e-4f) return false;
			float disc = b * b - c;
			if (disc < 0) return false;
			float t = -b - Mathf.Sqrt(disc);
			if (t < 0) return false;
			distance = t;
			normal = Vector3.Normalize(origin + dir * t - WorldCenter);
			return true;
		}

		internal override Vector3 Closest (Vector3 p, out bool inside, out Vector3 insideNormal) {
			Vector3 d = p - WorldCenter;
			float r = WorldRadius;
			inside = d.magnitude < r;
			insideNormal = d.magnitude > 1e-6f ? d.normalized : Vector3.up;
			return WorldCenter + insideNormal * r;
		}

		internal override Bounds WorldBounds { get { float r = WorldRadius; return new Bounds(WorldCenter, new Vector3(r, r, r) * 2); } }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		internal Vector3 deltaV, deltaW;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce (Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce (Vector3 force, ForceMode mode) { deltaV += Change(force, mode); }
		public void AddRelativeForce (Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
		public void AddRelativeForce (Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
		public void AddTorque (Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque (Vector3 torque, ForceMode mode) { deltaW += Change(torque, mode); }

		Vector3 Change (Vector3 f, ForceMode mode) {
			float dt = Time.fixedDeltaTime, m = mass > 0 ? mass : 1;
			switch (mode) {
				case ForceMode.Force: return f * (dt / m);
				case ForceMode.Acceleration: return f * dt;
				case ForceMode.Impulse: return f / m;
				default: return f;
			}
		}
	}

	public class ConstantForce : Behaviour {
		public Vector3 force;
		public Vector3 relativeForce;
		public Vector3 torque;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const int IgnoreRaycastLayer = 2;
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset () { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		static List<Collider> Colliders () {
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled) list.Add((Collider)c);
			return list;
		}

		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float distance) {
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = Vector3.Normalize(direction);
			if (dir == Vector3.zero) return hits.ToArray();
			foreach (Collider c in Colliders()) {
				if (c.gameObject.layer == IgnoreRaycastLayer) continue;
				float d; Vector3 n;
				if (!c.Ray(origin, dir, out d, out n) || d > distance) continue;
				RaycastHit hit = new RaycastHit();
				hit.point = origin + dir * d;
				hit.normal = n;
				hit.distance = d;
				hit.collider = c;
				hits.Add(hit);
			}
			// Hits are sorted nearest first here; Unity's RaycastAll returns its hits in no
			// guaranteed order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll (Ray ray, float distance) { return RaycastAll(ray.origin, ray.direction, distance); }

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			RaycastHit[] hits = RaycastAll(origin, direction, distance);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static bool Raycast (Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(origin, direction, out h, distance); }

		// Whether two colliders overlap; a box against a box is tested on their bounds.
		static bool Overlap (Collider a, Collider b, out Vector3 push) {
			push = Vector3.zero;
			SphereCollider s = a as SphereCollider;
			if (s == null) {
				if (b is SphereCollider) {
					bool hit = Overlap(b, a, out push);
					push = -push;
					return hit;
				}
				// Two non-sphere colliders are compared by their world axis-aligned bounds, so
				// rotated boxes meet sooner than in Unity, which tests the true shapes.
				Bounds ba = a.WorldBounds, bb = b.WorldBounds;
				float best = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float lo = bb.max[i] - ba.min[i], hi = ba.max[i] - bb.min[i];
					if (lo <= 0 || hi <= 0) return false;
					if (lo < best) { best = lo; push = Vector3.zero; push[i] = lo; }
					if (hi < best) { best = hi; push = Vector3.zero; push[i] = -hi; }
				}
				return true;
			}
			Vector3 c = s.WorldCenter;
			float r = s.WorldRadius;
			bool inside; Vector3 inNormal;
			Vector3 p = b.Closest(c, out inside, out inNormal);
			if (inside) {
				push = inNormal * ((p - c).magnitude + r);
				if (b is SphereCollider) push = inNormal * (r + ((SphereCollider)b).WorldRadius - (c - ((SphereCollider)b).WorldCenter).magnitude);
				return true;
			}
			Vector3 d = c - p;
			if (d.magnitude >= r) return false;
			push = Vector3.Normalize(d) * (r - d.magnitude);
			return true;
		}

		// One step: moves the bodies, pushes them out of solid colliders, then sends trigger messages.
		internal static void Step (float dt) {
			List<Collider> colliders = Colliders();
			foreach (GameObject go in Engine.SceneObjects()) {
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body == null || !go.activeInHierarchy) continue;
				if (body.isKinematic) { body.deltaV = Vector3.zero; body.deltaW = Vector3.zero; continue; }
				ConstantForce cf = go.GetComponent<ConstantForce>();
				if (cf != null && cf.enabled) {
					body.AddForce(cf.force);
					body.AddRelativeForce(cf.relativeForce);
					body.AddTorque(cf.torque);
				}
				body.velocity += body.deltaV;
				body.angularVelocity += body.deltaW;
				body.deltaV = Vector3.zero;
				body.deltaW = Vector3.zero;
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity *= Mathf.Clamp01(1 - body.drag * dt);
				body.angularVelocity *= Mathf.Clamp01(1 - body.angularDrag * dt);
				go.transform.position += body.velocity * dt;
				float w = body.angularVelocity.magnitude;
				if (w > 1e-6f) go.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, body.angularVelocity) * go.transform.rotation;

				// Only the first collider on the body's own object takes part in the push-out;
				// Unity also counts colliders on child objects as parts of the body.
				Collider own = go.GetComponent<Collider>();
				if (own == null || own.isTrigger || !own.Live) continue;
				// Contacts only push the body out and remove its velocity into the contact; unlike
				// Unity, they give no friction, bounce or spin, and no OnCollision messages are
				// sent.
				foreach (Collider other in colliders) {
					if (other.isTrigger || !other.Live || other.attachedRigidbody == body) continue;
					Vector3 push;
					if (!Overlap(own, other, out push)) continue;
					go.transform.position += push;
					Vector3 n = Vector3.Normalize(push);
					float into = Vector3.Dot(body.velocity, n);
					if (into < 0) body.velocity -= n * into;
				}
			}
			Triggers(colliders);
		}

		static void Triggers (List<Collider> colliders) {
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider trigger in colliders) {
				if (!trigger.isTrigger || !trigger.Live) continue;
				foreach (Collider other in colliders) {
					if (other == trigger || !other.Live || other.gameObject == trigger.gameObject) continue;
					if (other.isTrigger && colliders.IndexOf(other) < colliders.IndexOf(trigger)) continue;
					if (trigger.attachedRigidbody == null && other.attachedRigidbody == null) continue;
					Vector3 push;
					if (Overlap(other, trigger, out push)) now.Add(new KeyValuePair<Collider, Collider>(trigger, other));
				}
			}
			// Only enter and exit messages are sent; Unity also sends OnTriggerStay for each pair
			// that keeps touching.
			foreach (KeyValuePair<Collider, Collider> pair in now)
				if (!touching.Contains(pair)) Send(pair, "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> pair in touching)
				if (!now.Contains(pair) && pair.Key && pair.Value) Send(pair, "OnTriggerExit");
			touching = now;
		}

		static void Send (KeyValuePair<Collider, Collider> pair, string message) {
			Engine.SendMessage(pair.Key.gameObject, message, pair.Value, true);
			if (pair.Value) Engine.SendMessage(pair.Value.gameObject, message, pair.Key, true);
		}
	}
}
