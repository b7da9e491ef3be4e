/*
 * Per-stride behaviour. On its first Update it reshapes its mesh so that each triangle has its own
 * vertices, a random colour and its centre stored in the tangents. After that it feeds progress
 * and timing values to its material every frame. PerfectStrideCheck writes completetionPercent and
 * calls End when the run is finished.
 */
using UnityEngine;

public class PerfectStrideScript : MonoBehaviour {
	
	public bool completed;
	[HideInInspector]
	public bool initialized;
	
	private bool haveReformed;
	public Transform frontGate;
	public Transform backGate;
	public int unlockNumber = 1;
	
	public Transform godRayOne;
	private float godRayScale;
	private float complete;
	
	
	[HideInInspector]
	public Vector3 startPos;
	
	/// <summary>
	/// 1 means no progress; PerfectStrideCheck lowers it toward 0 as the run advances.
	/// </summary>
	[HideInInspector]
	public float completetionPercent = 1;
	public float fuckedUp = 2;
	
	void Start () {
	}
	
	public void RandomColors()
	{
		RM.P.APerfectStrideAppeared();
		
		Spline spline = transform.GetComponent<Spline>();
		// Detached from its parent so it keeps its place in world space.
		transform.parent = null;
		// The spline point at parameter 0 is the position that starts a run.
		startPos = spline.GetPositionOnSpline(0);
		if(transform.parent != null) startPos += transform.parent.position;
		
		godRayOne.parent = null;
		godRayScale = godRayOne.localScale.x;
		// X and Z scale start at 0, and Update grows them back to godRayScale.
		godRayOne.localScale = new Vector3(0, godRayOne.localScale.y,0);
		
		Mesh m = transform.GetComponent<MeshFilter>().mesh;
		
		Color[] newColors = new Color[m.triangles.Length];
		
        //unwrap mesh
        Vector3[] oldVerts = m.vertices;
		
        Vector4[] newTangents = new Vector4[m.triangles.Length];
        Vector3[] newVerts = new Vector3[m.triangles.Length];
        Vector2[] newUV = new Vector2[m.triangles.Length];
		
        Vector2[] uvs = m.uv;
        int[] triangles = m.triangles;
        int[] newTriangles = new int[m.triangles.Length];
		
        //Assign new values
        for (var i = 0; i < newVerts.Length; i++)
        {
            // Unwraps the mesh: corner i copies the vertex that triangles[i] pointed to, and the
            // new triangles are simply 0..n-1, so [0,1,2,2,1,3] becomes six vertices with
            // triangles [0,1,2,3,4,5].
            newVerts[i] = oldVerts[triangles[i]];
            newUV[i] = uvs[triangles[i]];
            newTriangles[i] = i;
        }
		
        //Assign modified arrays back into the mesh
        m.vertices = newVerts;
        m.triangles = newTriangles;
        m.uv = newUV;
		
		int[] tris = m.triangles;
		for(int i = 0; i < tris.Length; i+=3)
		{
			// onUnitSphere gives components in -1..1; adding 1 and halving maps them into the 0..1
			// RGB range.
			Vector3 rand = (Random.onUnitSphere + new Vector3(1,1,1)) / 2f;
				newColors[tris[i]] = new Color(rand.x, rand.y, rand.z);
				newColors[tris[i + 1]] = new Color(rand.x, rand.y, rand.z);
				newColors[tris[i + 2]] = new Color(rand.x, rand.y, rand.z);
			
			// The triangle centre is stored with w = 1 in the tangent of all three corners, so the
			// material can read it per face.
			Vector3 fromOriginToCurrent = (newVerts[i] + newVerts[i + 1] + newVerts[i + 2]) / 3f;
			
			Vector4 tangent = new Vector4( fromOriginToCurrent.x, fromOriginToCurrent.y, fromOriginToCurrent.z, 1);
			
			newTangents[i] = tangent;
			newTangents[i + 1] = tangent;
			newTangents[i + 2] = tangent;
		}
		transform.GetComponent<MeshFilter>().mesh.colors = newColors;
		transform.GetComponent<MeshFilter>().mesh.tangents = newTangents;
		haveReformed = true;
		
		renderer.materials[0].SetFloat("_Length", spline.Length);
		renderer.materials[0].SetFloat("_SegmentCount", transform.GetComponent<SplineMesh>().segmentCount);
	}
	
	void Update()
	{
		// Runs the reshaping once, on the first frame.
		if(!haveReformed) RandomColors();
		
		renderer.materials[0].SetFloat("_Strided", 1 - completetionPercent);
		frontGate.Rotate(Vector3.forward, 0.2f, Space.Self);
		// Grows by half a unit per second; holding G resets it to 0.
		renderer.materials[0].SetFloat("_Completion", complete += Time.deltaTime/2f);
		renderer.materials[0].SetFloat("_ThisISFucked", fuckedUp);
		godRayOne.Rotate(Vector3.up, 10*Time.deltaTime);
		// Using Time.deltaTime as the lerp factor eases the god ray toward its full width.
		godRayOne.localScale = Vector3.Lerp(godRayOne.localScale, new Vector3(godRayScale, godRayOne.localScale.y, godRayScale), Time.deltaTime);
		if(Input.GetKey(KeyCode.G)) complete = 0f;
	}
	
	public void End()
	{
		completed = true;
		godRayOne.gameObject.SetActive(false);
	}
}
