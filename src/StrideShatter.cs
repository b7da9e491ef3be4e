/*
 * Holds a single-triangle mesh. Create adds the MeshFilter and must run before Spawn, which
 * centres the object on the triangle and stores its three corners in local space.
 */
using UnityEngine;

public class StrideShatter : MonoBehaviour {
	
	Mesh mesh;
	
	public void Create()
	{
		mesh = gameObject.AddComponent<MeshFilter>().mesh;
	}
	
	public void Spawn(Vector3 p1, Vector3 p2, Vector3 p3)
	{
		// For example, corners (0,0,0), (3,0,0) and (0,3,0) give a centre of (1,1,0).
		Vector3 center = (p1 + p2 + p3) / 3f;
		int[] tris = new int[3] { 0, 1, 2 };
		
		transform.position = center;
		
		Vector3[] verts = new Vector3[3];
		verts[0] = transform.InverseTransformPoint (p1);
		verts[1] = transform.InverseTransformPoint (p2);
		verts[2] = transform.InverseTransformPoint (p3);
		mesh.vertices = verts;
		mesh.triangles = tris;
	}
}
