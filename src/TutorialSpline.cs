/*
 * Averages a rolling 40-frame history of the speed from RM.P.GetVelocity2D, floored at 4, and uses
 * that average as the ring radius of two splines' nodes and as their ±z offsets.
 */
using UnityEngine;

public class TutorialSpline : MonoBehaviour {
	float[] speeds;
	public Transform splineOne;
	public Transform splineTwo;
	public float magicnumber;
	// Use this for initialization
	void Start () {
		speeds = new float[40];
		for(int i=0; i<speeds.Length; i++){
			speeds[i] = 4;
		}
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 velocity = RM.P.GetVelocity2D();
		float totalSpeeds = 0;
		// Shifts each value one slot back, dropping the oldest, and sums them; index 0 is
		// refreshed and added after.
		for(int i=speeds.Length-1; i>0;i--){
			speeds[i] = speeds[i-1];
			totalSpeeds+=speeds[i];
		}
		// Example: from all 4s, one frame at speed 44 gives 39*4+44 = 200, an average of 5.
		speeds[0] = Mathf.Max(4,velocity.magnitude);
		totalSpeeds+=speeds[0];
		Spline spline = splineOne.GetComponent<Spline>();
		for(int i=0; i<spline.splineNodesArray.Count; i++){
			SplineNode node = spline.splineNodesArray[i];
			// Node i sits at angle i*π/4, so every 8 nodes make one circle around the spline's
			// position.
			node.Position = new Vector3(Mathf.Sin(i*3.14159f/4)*(totalSpeeds/speeds.Length), 0, Mathf.Cos(i*3.14159f/4)*(totalSpeeds/speeds.Length))+splineOne.position; 
		}
		Spline spline2 = splineTwo.GetComponent<Spline>();
		for(int i=0; i<spline2.splineNodesArray.Count; i++){
			SplineNode node = spline2.splineNodesArray[i];
			node.Position = new Vector3(Mathf.Sin(i*3.14159f/4)*(totalSpeeds/speeds.Length), 0, Mathf.Cos(i*3.14159f/4)*(totalSpeeds/speeds.Length))+splineTwo.position; 
		}
		splineOne.position = new Vector3(0, 0, totalSpeeds/speeds.Length);
		splineTwo.position = new Vector3(0, 0, -totalSpeeds/speeds.Length);
	}
}
