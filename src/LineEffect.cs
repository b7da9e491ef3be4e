/*
 * Keeps a list of points that follows this object while emission is on, mirrors them into a
 * LineRenderer, and shatters the oldest segment once it outlives lifeTime. Update2 adds or drags
 * points, decides rebuilds and expires the head. MakeShatterPart turns points into a camera-facing
 * strip for Shatter.CreateShatter. Explode and Kill cut triangles from the mesh on o into physics
 * shards. Point age uses timeEmitting, which only advances while emitting.
 */
using UnityEngine;
using System.Collections.Generic;

public class Point {
	/// <summary>
	/// Value of timeEmitting when the sample was last written, not scene time.
	/// </summary>
	public float timeCreated;
	public Vector3 position;
	/// <summary>
	/// Set on the last point when emission stops; MakeShatterPart then leaves the quad after it
	/// empty.
	/// </summary>
	public bool lineBreak;
	public Quaternion rotation;
	public Vector3 velocity;
	public float lastGroundAngle;
}

public class Trail : MonoBehaviour {
	public float size = 0.5f;
	public bool emit = true;
	public float lifeTime = 1.0f;
	/// <summary>
	/// Seconds of emission left; 0 means no limit, and once it drops below 0 emission turns off.
	/// </summary>
	public float emitTime;
	public float uvLengthScale = 0.01f;
	public bool higherQualityUVs = true;
	public int movePixelsForRebuild = 6;
	public float maxRebuildTime = 0.1f;
	public float minVertexDistance = 0.1f;
	public float maxVertexDistance = 10.0f;
	public float maxAngle = 3.0f;
	public List<Point> points = new List<Point>();
	bool lastFrameEmit = true;
	
	public ShatterParams shatterParams = new ShatterParams();
	public float maxPoints = 1000;
	public float explosionForce =1;
	public Material material;
	public bool autoDestruct;
	

	Vector3 lastPosition;
	Vector3 lastCameraPosition1;
	Vector3 lastCameraPosition2;
	float lastRebuildTime = 0;
	Camera mainCamera;

	float timeEmitting;
	/// <summary>
	/// Extra leading LineRenderer vertices pinned onto the current head after old points expire, so
	/// the vertex count does not drop.
	/// </summary>
	int fakeNodes = 0;
	void Start () {
		lastPosition = transform.position;
		mainCamera = Camera.main;
	}

	void OnDisable () {
		Destroy(o);
	}
	GameObject o;
	
	/// <summary>
	/// Turns about one in five triangles from the given point onward into free shards that fly off
	/// and vanish after 10 seconds.
	/// </summary>
	public void  Explode ( int indexToExplodeAt  ){
		Mesh mesh = o.GetComponent<MeshFilter>().mesh;
		timeEmitting = points[indexToExplodeAt].timeCreated;
		int indexToExpNum = indexToExplodeAt;
		int optimizmer = 0;
		for (; indexToExpNum < points.Count-2; indexToExpNum++) {
			// optimizmer grows by two per point, so at most 250 points, or 500 triangles, are
			// visited per call.
			if (optimizmer < 500) {
				optimizmer++;
				// Point i owns strip vertices 2i and 2i+1; its triangles are (r, r+1, r+2) and
				// (r+3, r+2, r+1).
				int r = indexToExpNum*2;
				
				// Counter values 5, 10, 15 and on pick the shards, e.g. the first triangle of the
				// third point, then the second triangle of the fifth.
				if(optimizmer%5 == 0){
					GameObject newShard= new GameObject();
					newShard.name = "lol";
					newShard.AddComponent<MeshRenderer>();
					newShard.GetComponent<MeshRenderer>().material= o.renderer.material;
					
					// The shard sits at the triangle's centroid with its up axis along the face
					// normal from the cross product.
					newShard.transform.position = (mesh.vertices[r] + mesh.vertices[r+1] + mesh.vertices[r+2]) / 3F;
					newShard.transform.up = Vector3.Cross(mesh.vertices[r+1] - mesh.vertices[r], mesh.vertices[r+2] - mesh.vertices[r]);
					
					newShard.renderer.material.shader = Shader.Find("Custom/SuperSimpleNoCull");
					newShard.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
					newShard.AddComponent<MeshFilter>();
					
					newShard.GetComponent<MeshFilter>().mesh.vertices= new Vector3[] { newShard.transform.InverseTransformPoint(mesh.vertices[r]), newShard.transform.InverseTransformPoint(mesh.vertices[r+1]), 
															newShard.transform.InverseTransformPoint(mesh.vertices[r+2]) };

					newShard.GetComponent<MeshFilter>().mesh.triangles = new int[] { 0, 1, 2 };
					newShard.AddComponent<Rigidbody>();
					newShard.rigidbody.AddForce((Random.onUnitSphere+Vector3.up*2)/explosionForce, ForceMode.Impulse);
					newShard.rigidbody.AddTorque(Random.onUnitSphere *10, ForceMode.Impulse);
					Destroy(newShard, 10);
				}
				
				
				optimizmer++;
				if(optimizmer%5 == 0){
					GameObject newShard= new GameObject();
					
					newShard.transform.position = (mesh.vertices[r+3] + mesh.vertices[r+2] + mesh.vertices[r+1]) / 3F;
					newShard.transform.up = Vector3.Cross(mesh.vertices[r+2] - mesh.vertices[r+3], mesh.vertices[r+1] - mesh.vertices[r+3]);
					
					newShard.AddComponent<MeshRenderer>();
					newShard.GetComponent<MeshRenderer>().material= o.renderer.material;
					newShard.renderer.material.shader = Shader.Find("Custom/SuperSimpleNoCull");
					newShard.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
					newShard.AddComponent<MeshFilter>();
					
					newShard.GetComponent<MeshFilter>().mesh.vertices= new Vector3[] { newShard.transform.InverseTransformPoint(mesh.vertices[r+3]), newShard.transform.InverseTransformPoint(mesh.vertices[r+2]), 
															 newShard.transform.InverseTransformPoint(mesh.vertices[r+1]) };

					newShard.GetComponent<MeshFilter>().mesh.triangles = new int[] { 0, 1, 2 };
					newShard.AddComponent<Rigidbody>();
					newShard.rigidbody.AddForce((Random.onUnitSphere+ Vector3.up*2)/explosionForce, ForceMode.Impulse);
					newShard.rigidbody.AddTorque(Random.onUnitSphere *10, ForceMode.Impulse);
					Destroy ( newShard, 10 );

				}
			}
		}
		
	print(indexToExpNum);
	}
	
	/// <summary>
	/// Breaks one point's two triangles into shards destroyed after 1 second, spinning more gently
	/// than Explode.
	/// </summary>
	void Kill(int indexToExplodeAt){
		Mesh mesh = o.GetComponent<MeshFilter>().mesh;
		int r = indexToExplodeAt*2;
		GameObject newShard= new GameObject();
		newShard.AddComponent<MeshRenderer>();
		newShard.GetComponent<MeshRenderer>().material= o.renderer.material;
		newShard.AddComponent<MeshFilter>();
		newShard.GetComponent<MeshFilter>().mesh.vertices= new Vector3[] { mesh.vertices[r], mesh.vertices[r+1], 
										mesh.vertices[r+2] }; 
		
		newShard.GetComponent<MeshFilter>().mesh.triangles = new int[] { 0, 1, 2 };
		newShard.AddComponent<Rigidbody>();
		newShard.rigidbody.AddForce((Random.onUnitSphere+Vector3.up*2)/explosionForce, ForceMode.Impulse);
		newShard.rigidbody.AddTorque(Random.onUnitSphere /10, ForceMode.Impulse);
		Destroy ( newShard, 1 );
		
		GameObject newShard2= new GameObject();
		newShard2.transform.position = (mesh.vertices[r+3] + mesh.vertices[r+2] + mesh.vertices[r+1]) / 3F;
		newShard2.AddComponent<MeshRenderer>();
		newShard2.GetComponent<MeshRenderer>().material= o.renderer.material;
		newShard2.AddComponent<MeshFilter>();
		newShard2.GetComponent<MeshFilter>().mesh.vertices= new Vector3[] { newShard2.transform.TransformPoint(mesh.vertices[r+3]), newShard2.transform.TransformPoint(mesh.vertices[r+2]), 
										newShard2.transform.TransformPoint(mesh.vertices[r+1]) };
		newShard2.GetComponent<MeshFilter>().mesh.triangles = new int[] { 0, 1, 2 };
		newShard2.AddComponent<Rigidbody>();
		newShard2.rigidbody.AddForce((Random.onUnitSphere+ Vector3.up*2)/explosionForce, ForceMode.Impulse);
		newShard2.rigidbody.AddTorque(Random.onUnitSphere /10, ForceMode.Impulse);
		Destroy ( newShard2, 1 );
	}
	
	/// <summary>
	/// Builds a temporary strip mesh, two vertices per point and two triangles per segment, hands
	/// it to Shatter.CreateShatter, then destroys the temporary object and mesh.
	/// </summary>
	public void MakeShatterPart ( List<Point> shatterPoints ) {
		if ( shatterPoints.Count > 1 ) {
			Vector3[] verts = new Vector3[shatterPoints.Count * 2];
			// For two points: 4 vertices and 6 indices, the triangles (0, 1, 2) and (3, 2, 1).
			int[] tris = new int[(shatterPoints.Count-1) * 6];
			
			int index = 0;
			Vector3 toCam = RM.C.transform.position;
			foreach ( Point point in shatterPoints ) {
				Vector3 lineDir = Vector3.zero;
				if ( index == 0 ) lineDir = point.position - shatterPoints[index+1].position; // Get direction vector from next point to this point
				else lineDir = shatterPoints[index - 1].position - point.position; // Get direction vector from prev point to this point
				
				Vector3 dirToCam = toCam - point.position; // Get direction vector from point to camera
				
				Vector3 normal = Vector3.Cross(lineDir, dirToCam).normalized; // Get vector the line point and camera both point towards
				
				// Each point becomes two vertices half of size away on either side along the
				// normal, so the strip faces the camera registered as RM.C.
				verts[index * 2 + 0] = point.position + normal * (size * 0.5f);
				verts[index * 2 + 1] = point.position + -normal * (size * 0.5f);
				
				// After a break point the indices stay zero, giving a degenerate triangle instead
				// of a joining quad.
				if ( index > 0 && !shatterPoints[index-1].lineBreak ) {
					tris[(index - 1) * 6 + 0] = index * 2 - 2;
					tris[(index - 1) * 6 + 1] = index * 2 - 1;
					tris[(index - 1) * 6 + 2] = index * 2;
					
					tris[(index - 1) * 6 + 3] = index * 2 + 1;
					tris[(index - 1) * 6 + 4] = index * 2;
					tris[(index - 1) * 6 + 5] = index * 2 - 1;
				}
				
				index++;
			}
			
			GameObject go = new GameObject();
			Mesh m = go.AddComponent<MeshFilter>().mesh;
			m.vertices = verts;
			m.triangles = tris;
			
			// Every shatter made here uses force 2.5, overwriting whatever the shared
			// shatterParams held.
			shatterParams.force = 2.5F;

			Shatter.CreateShatter(go.transform, material, shatterParams);
			
			Destroy ( go );
			Destroy ( m );
		}
	}
	
	public void Clear () {
		points.Clear();
		LineRenderer lineRend = GetComponent<LineRenderer>();
		lineRend.SetVertexCount(0);
		fakeNodes = 0;
	}
	
	/// <summary>
	/// Advances the trail by one frame of Time.deltaTime: counts down emitTime, adds or drags
	/// points, picks whether to rebuild, and expires the oldest point.
	/// </summary>
	public void Update2 () {
		if ( emit && emitTime != 0  ) {
			emitTime -= Time.deltaTime;
			// An exact 0 after subtracting would read as no limit next call, so it is pushed to -1
			// to stop emission.
			if ( emitTime == 0 ) emitTime = -1;
			if ( emitTime < 0 ) emit = false;
		}

		// With autoDestruct, removes o and this object once emission has stopped and every point
		// is gone.
		if (!emit && points.Count == 0 && autoDestruct ) {
			Destroy ( o );
			Destroy ( gameObject );
		}

		// if we have moved emit a new point
		if ( emit ) timeEmitting += Time.deltaTime;
		bool updateMesh = false;
		float distanceMoved = (lastPosition - transform.position).magnitude;
		if (emit) {
			if (distanceMoved > minVertexDistance) {
				bool make = false;
	 
				// With three or more points, a point is added only when the last two segments bend
				// more than maxAngle degrees or the move exceeds maxVertexDistance; otherwise the
				// last point slides along.
				if ( points.Count < 3 ) make = true;
				else {
					Vector3 l1 = points[points.Count - 2].position - points[points.Count - 3].position;
					Vector3 l2 = points[points.Count - 1].position - points[points.Count - 2].position;
					if (Vector3.Angle(l1, l2) > maxAngle || distanceMoved > maxVertexDistance)
						make = true;
				}
	 
				if (make) {
					if ( points.Count < 3 || Vector3.Distance ( points[points.Count-1].position, transform.position ) > 0.001f ) {
						Point p = new Point();
						p.position = transform.position;
						p.timeCreated = timeEmitting;
						p.rotation = transform.rotation;
						// Needs a parent with a Rigidbody and a player registered in RM.
						p.velocity = transform.parent.rigidbody.velocity;
						p.lastGroundAngle = RM.P.lastGroundAngle;
						points.Add(p);
					}	
					lastPosition = transform.position;
				}
				else {
					points[points.Count - 1].position = transform.position;
					points[points.Count - 1].timeCreated = timeEmitting;
					points[points.Count - 1].rotation = transform.rotation;
					points[points.Count - 1].velocity = transform.parent.rigidbody.velocity;
					points[points.Count - 1].lastGroundAngle = RM.P.lastGroundAngle;
				}
			}
			else if ( points.Count > 0 ) {
				points[points.Count-1].position = transform.position;
				points[points.Count-1].timeCreated = timeEmitting;
				points[points.Count-1].rotation = transform.rotation;
				points[points.Count-1].velocity = transform.parent.rigidbody.velocity;
				points[points.Count - 1].lastGroundAngle = RM.P.lastGroundAngle;
			}
		}
		
		// Mark a line break on the last point when emitting has just stopped
		if ( !emit && lastFrameEmit && points.Count > 0 ) points[points.Count - 1].lineBreak = true;
		
		lastFrameEmit = emit;
		
		if (points.Count > 1) {
			Vector3 pos1 = RM.C.WorldToScreenPoint(points[0].position);
			lastCameraPosition1.z = 0;
			
			Vector3 pos2 = RM.C.WorldToScreenPoint(points[points.Count-1].position );
			lastCameraPosition2.z = 0;
			
			float pixelsMoved = (lastCameraPosition1 - pos1).magnitude;
			pixelsMoved += (lastCameraPosition2 - pos2).magnitude;
			// if camera has moved X amount of pixels
			if ( pixelsMoved > movePixelsForRebuild || Time.time - lastRebuildTime > maxRebuildTime ) {
				updateMesh = true;
				lastCameraPosition1 = pos1;
				lastCameraPosition2 = pos2;
			}
		}
		else
			updateMesh = true;
		
		List<Point> shatterPoints = new List<Point>();
		
		LineRenderer lineRend = GetComponent<LineRenderer>();
		// Expiring a point removes one entry and adds one fake node, so this count, and each
		// remaining point's vertex index, stays the same.
		lineRend.SetVertexCount(points.Count+fakeNodes);
		
		if ( points.Count > 0 ) {
			lineRend.SetPosition(points.Count-1+fakeNodes,points[points.Count-1].position);
			
			// The oldest point expires once older than lifeTime on the emitting clock; at most one
			// point expires per call.
			if ( timeEmitting - points[0].timeCreated > lifeTime ) {

				fakeNodes ++;

				// All fake vertices sit on points[1], the next head, so the expired stretch
				// collapses; this needs at least two points.
				for ( int i = 0; i < fakeNodes; i++ ) {
					lineRend.SetPosition(i,points[1].position);
				}
				
				shatterPoints.Add ( points[0] );
				shatterPoints.Add ( points[1] );
				
				MakeShatterPart ( shatterPoints );
				
				// Only points[0] is removed at the end; points[1] served just as the far end of
				// the shattered segment.
				shatterPoints.Remove ( points[1]);
			}	
		}

		// Past 50 fake nodes the line is rewritten with just the real points and the counter
		// resets; with no points the loop never runs.
		if (fakeNodes > 50 ) {
			for ( int i = 0; i < points.Count; i++ ) {
				fakeNodes  = 0;
				lineRend.SetVertexCount(points.Count);
				lineRend.SetPosition(i,points[i].position);
			}
		}
		
		
		foreach ( Point shatterPoint in shatterPoints ) {
			points.Remove( shatterPoint );
		}
		
		shatterPoints.Clear ();
	}
}
