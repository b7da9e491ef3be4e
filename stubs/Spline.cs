// Replacement for the spline asset: a smooth curve (Catmull-Rom) through its nodes, its length, the
// closest point to a position, a custom value along it, the wrap modes of its parameter, and a ribbon mesh along it.
using System.Collections.Generic;
using UnityEngine;

public class SplineNode : MonoBehaviour {
	public float customValue;

	public Vector3 Position {
		get { return transform.position; }
		set { transform.position = value; }
	}
}

public class Spline : MonoBehaviour {
	// The nodes in path order; the curve passes through each one. t runs from 0 to 1 over the whole curve,
	// an equal share for each segment between two nodes.
	public List<SplineNode> splineNodesArray = new List<SplineNode>();

	public float Length {
		get {
			float length = 0;
			Vector3 last = GetPositionOnSpline(0);
			int steps = 20 * Mathf.Max(1, splineNodesArray.Count - 1);
			for (int i = 1; i <= steps; i++) {
				Vector3 p = GetPositionOnSpline((float)i / steps);
				length += Vector3.Distance(last, p);
				last = p;
			}
			return length;
		}
	}

	// Which segment a parameter falls in, and how far along it.
	int Segment (float t, out float local) {
		int segments = Mathf.Max(1, splineNodesArray.Count - 1);
		float s = Mathf.Clamp01(t) * segments;
		int i = Mathf.Min(Mathf.FloorToInt(s), segments - 1);
		local = s - i;
		return i;
	}

	Vector3 Node (int i) { return splineNodesArray[Mathf.Clamp(i, 0, splineNodesArray.Count - 1)].Position; }

	public Vector3 GetPositionOnSpline (float t) {
		if (splineNodesArray.Count == 0) return transform.position;
		if (splineNodesArray.Count == 1) return Node(0);
		float u;
		int i = Segment(t, out u);
		Vector3 p0 = Node(i - 1), p1 = Node(i), p2 = Node(i + 1), p3 = Node(i + 2);
		float u2 = u * u, u3 = u2 * u;
		return 0.5f * ((2 * p1) + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u2 + (3 * p1 - p0 - 3 * p2 + p3) * u3);
	}

	Vector3 Tangent (float t) {
		float d = 0.001f;
		Vector3 tangent = GetPositionOnSpline(Mathf.Min(t + d, 1)) - GetPositionOnSpline(Mathf.Max(t - d, 0));
		return tangent.normalized;
	}

	public Quaternion GetOrientationOnSpline (float t) {
		Vector3 tangent = Tangent(t);
		return tangent == Vector3.zero ? transform.rotation : Quaternion.LookRotation(tangent, transform.up);
	}

	public float GetCustomValueOnSpline (float t) {
		if (splineNodesArray.Count == 0) return 0;
		if (splineNodesArray.Count == 1) return splineNodesArray[0].customValue;
		float u;
		int i = Segment(t, out u);
		return Mathf.Lerp(splineNodesArray[i].customValue, splineNodesArray[i + 1].customValue, u);
	}

	// A coarse search over [start, end] in steps of step, then iterations finer searches around the best.
	public float GetClosestPointParam (Vector3 point, int iterations, float start, float end, float step) {
		float best = start;
		float bestDistance = float.PositiveInfinity;
		for (int i = 0; i <= iterations; i++) {
			for (float t = start; t <= end + step * 0.5f; t += step) {
				float c = Mathf.Clamp(t, start, end);
				float d = (GetPositionOnSpline(c) - point).sqrMagnitude;
				if (d < bestDistance) { bestDistance = d; best = c; }
			}
			start = Mathf.Max(best - step, 0);
			end = Mathf.Min(best + step, 1);
			step /= 10;
		}
		return best;
	}
}

// Builds, when it wakes, a flat ribbon one unit wide of segmentCount segments along the Spline on its own object,
// into that object's MeshFilter mesh, in the object's local space.
public class SplineMesh : MonoBehaviour {
	public int segmentCount = 50;

	void Awake () {
		Spline spline = GetComponent<Spline>();
		Vector3[] vertices = new Vector3[(segmentCount + 1) * 2];
		Vector2[] uv = new Vector2[vertices.Length];
		int[] triangles = new int[segmentCount * 6];
		for (int i = 0; i <= segmentCount; i++) {
			float t = (float)i / segmentCount;
			Vector3 centre = spline.GetPositionOnSpline(t);
			Vector3 side = spline.GetOrientationOnSpline(t) * Vector3.right * 0.5f;
			vertices[i * 2] = transform.InverseTransformPoint(centre - side);
			vertices[i * 2 + 1] = transform.InverseTransformPoint(centre + side);
			uv[i * 2] = new Vector2(0, t);
			uv[i * 2 + 1] = new Vector2(1, t);
		}
		// Two triangles a segment, facing up: left, next left, right; right, next left, next right.
		for (int i = 0; i < segmentCount; i++) {
			int v = i * 2;
			int[] quad = { v, v + 2, v + 1, v + 1, v + 2, v + 3 };
			quad.CopyTo(triangles, i * 6);
		}
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uv;
	}
}

namespace SplineUtilities {
	public static class SplineUtils {
		public static float WrapValue (float v, float start, float end, WrapMode wMode) {
			switch (wMode) {
				case WrapMode.Loop: return start + Mathf.Repeat(v - start, end - start);
				case WrapMode.PingPong: return start + Mathf.PingPong(v - start, end - start);
				default: return Mathf.Clamp(v, start, end);
			}
		}
	}
}
