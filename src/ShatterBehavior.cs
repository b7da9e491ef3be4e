/*
 * Breaks a mesh into flying triangles over several frames. Create is called once to copy the
 * source's pose, mesh arrays, material and settings. Update then turns a batch of triangles per
 * frame into separate objects, each with its own one-triangle mesh, rigidbody, push, spin, custom
 * gravity and timed destruction. When the index passes the end of the triangle list this object
 * destroys itself, and the pieces expire on their own timers.
 */
using UnityEngine;

/// <summary>
/// Handles the splintering and breaking. Is attached to an object with the pieces of broken mesh.
/// </summary>
public class ShatterBehavior : MonoBehaviour
{
    private Mesh _mesh;
    private int[] _tris;
    private Vector3[] _verts;
    private Vector2[] _uvs;
    /// <summary>
    /// Position in _tris of the next triangle's first index; it always advances in steps of three.
    /// </summary>
    private int _i;
    private Transform _t;
    private Material _m;
    private ShatterParams _p;

    /// <summary>
    /// Created is used rather than Start() because the starting of the Shatter has to be transparent.
    /// </summary>
    /// <param name="shatterParams"> A reference to a ShatterParams.</param>
    public void Create(Transform t, Material m, ShatterParams shatterParams)
    {
        _mesh = t.GetComponent<MeshFilter>().mesh;
        _tris = _mesh.triangles;
        _verts = _mesh.vertices;
        _uvs = _mesh.uv;
        _i = 0;

        // This object copies the source's pose, so the source's local vertices map through _t to
        // the same world points.
        _t = transform;
        _t.position = t.position;
        _t.rotation = t.rotation;
        _t.localScale = t.localScale;

        _m = m;
        _p = shatterParams;
    }

    void Update()
    {
        // Yield for a number of triangles per frame.
        int batchEnd = _i + (3 * _p.maxFacesShatteredPerFrame);
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);

		// batchEnd caps the batch: with maxFacesShatteredPerFrame 10, batchEnd is _i + 30, so at
		// most 10 triangles are visited this frame.
		while (_i < batchEnd && _i < _tris.Length)
		{
            // The coordinates of the three corners of the current triangle to be broken off.
            Vector3[] c = new Vector3[3] { _t.TransformPoint(_verts[_tris[_i]]), _t.TransformPoint(_verts[_tris[_i + 1]]), _t.TransformPoint(_verts[_tris[_i + 2]]) };

            Vector3 center = (c[0] + c[1] + c[2]) / 3;

            // Triangle could be outside camera frustum.
            if (_p.useFrustumCulling)
            {
                // A one-unit box at the centroid stands in for the triangle; if it is outside the
                // view, no piece is made.
                Bounds b = new Bounds(center, Vector3.one);

                if (!GeometryUtility.TestPlanesAABB(planes, b))
                {
                    // Integer Random.Range excludes its upper bound, so skipEveryOtherXFace 3
                    // skips 0 to 2 extra triangles, and 0 or 1 skips none.
                    _i += 3 + Random.Range(0, _p.skipEveryOtherXFace) * 3;
                    continue;
                }
            }

            GameObject go = new GameObject();

            if (_p.inLocalSpace)
                go.transform.parent = RM.C.transform;

			// Create a new triangle mesh.
			Mesh m = go.AddComponent<MeshFilter>().mesh;
            MeshRenderer mr = go.AddComponent<MeshRenderer>();
            mr.material = _m;

            int[] newTris;

            // The second triangle reverses the winding over the same vertices so the face renders
            // from both sides.
            if (_p.doubleSided)
                newTris = new int[] { 0, 1, 2, 2, 1, 0 };
            else
                newTris = new int[] { 0, 1, 2 };

			go.transform.position = center;

            // The corners become relative to the centroid, so the piece spins about its own
            // centre.
            c[0] = go.transform.InverseTransformPoint(c[0]);
            c[1] = go.transform.InverseTransformPoint(c[1]);
            c[2] = go.transform.InverseTransformPoint(c[2]);

            m.vertices = c;
			m.triangles = newTris;

            if (_p.createUvs)
            {
                Vector2[] newUvs = new Vector2[3] { _uvs[_tris[_i]], _uvs[_tris[_i + 1]], _uvs[_tris[_i + 2]] };
                m.uv = newUvs;
            }

            if (_p.createNormals)
                m.RecalculateNormals();
            
			// Update pieces are destroyed some time after the shatter in case they are still in view.
			go.AddComponent<Rigidbody>();

            // The push is a random unit direction plus two units up, so before scaling its
            // vertical part is at least one.
            if (!_p.useFacesForForce)
				go.rigidbody.AddForce((Random.onUnitSphere + (Vector3.up * 2)) * _p.force, ForceMode.Impulse);

            // The cross product of two edges is the face normal, so the piece flies off along its
            // face.
            if (_p.useFacesForForce)
                go.rigidbody.AddForce(Vector3.Cross(c[1] - c[0], c[2] - c[0]).normalized * Random.Range(0.5f, 1f)  * _p.force, ForceMode.Impulse);

            go.rigidbody.AddTorque(Random.onUnitSphere / 2, ForceMode.Impulse);
            // The ConstantForce below replaces gravity with gravityForce on y, so pieces can fall
            // slowly or rise.
            go.rigidbody.useGravity = false;

            go.AddComponent<ConstantForce>().force = new Vector3(0, _p.gravityForce, 0);

            if(_p.doPulse)
                go.AddComponent<PulseBehavior>();

			// Lifetimes of 0.7 to 1.3 times destructionTime keep the pieces from all vanishing in
			// the same frame.
			float lifeTime = Random.RandomRange(0.7f, 1.3f) * _p.destructionTime;
			Object.Destroy(go, lifeTime);
			Object.Destroy(m, lifeTime);

            // Next!
			_i += 3 + Random.Range(0, _p.skipEveryOtherXFace) * 3;
        }

        // Cease executing Update if whole mesh has been broken into pieces.
        if (_i >= _tris.Length)
            Destroy(gameObject);

    }

    private void Debuger(Vector3 v1, Vector3 v2, Vector3 v3, Color color)
    {
        Debug.DrawRay(v1, Vector3.up * 1000000, color, 100);
        Debug.DrawRay(v2, Vector3.up * 1000000, color, 100);
        Debug.DrawRay(v3, Vector3.up * 1000000, color, 100);
    }
}
