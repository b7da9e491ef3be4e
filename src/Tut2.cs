/*
 * Scales three spline transforms and rings splineFour's children around splineOne by a smoothed
 * speed, then pushes RM.PT out of two named surfaces. Each frame the speeds buffer shifts by one
 * slot and takes the newest RM.P.GetVelocity2D magnitude, floored at 25, and its mean drives the
 * sizes. The nearest Forcers child lying below RM.PT along RM.PT.up is raycast toward RM.PT, and
 * hits on polySurface10 or polySurface8 reposition it.
 */
using UnityEngine;

public class Tut2 : MonoBehaviour {

	float[] speeds;
	public Transform splineOne;
	public Transform splineTwo;
	public Transform splineThree;
	public Transform splineFour;
	public Transform forcers;
	Vector3 treesScale;
	public Transform gateOne;
	public Transform gateTwo;
	public float magicNumber = 1;
	public float neededSpeed = 40;

	// Use this for initialization
	void Start () {
		// Forty samples are prefilled with the floor value, so the mean starts at 25, not 0.
		speeds = new float[40];
		for(int i=0; i<speeds.Length; i++){
			speeds[i] = 25;
		}
		forcers = GameObject.Find("Forcers").transform;
		treesScale = splineFour.GetChild(0).localScale;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 velocity = RM.P.GetVelocity2D();
		float totalSpeeds = 0;
		for(int i=speeds.Length-1; i>0;i--){
			speeds[i] = speeds[i-1];
			totalSpeeds+=speeds[i];
		}
		speeds[0] = Mathf.Max(25,velocity.magnitude);
		totalSpeeds+=speeds[0];
		float speedModifier = totalSpeeds/speeds.Length;
		splineOne.localScale = new Vector3(speedModifier, magicNumber, speedModifier);
		splineTwo.localScale = new Vector3(speedModifier, magicNumber, speedModifier);
		splineThree.localScale = new Vector3(speedModifier, magicNumber, speedModifier);
		for(int i=0; i<splineFour.childCount; i++){
			Transform t = splineFour.GetChild(i);
			// Example: with 8 children, child i sits at angle i*pi/4 with radius 2.5 times the
			// mean speed; at mean 25 that radius is 62.5.
			t.transform.position = new Vector3(Mathf.Sin(i*(3.14159f/(splineFour.childCount/2.0f)))*speedModifier*2.5f, 0, Mathf.Cos(i*(3.14159f/(splineFour.childCount/2.0f)))*speedModifier*2.5f)+splineOne.position;
		}

		Vector3 offset = new Vector3(0, 0.3f, 0);
		
		Transform closest = null;
		float closestDistance = -1;
		foreach(Transform child in forcers){
			float dist = Vector3.Distance(RM.PT.position+offset, child.position);
			if(dist < closestDistance || closestDistance < 0){
				if(Vector3.Dot(RM.PT.position+offset-child.position, RM.PT.up) > 0){
					closestDistance = dist;
					closest = child;
				}
			}
		}
		RaycastHit[] hits = Physics.RaycastAll(closest.position, RM.PT.position+offset-closest.position, closestDistance);
		Debug.DrawRay(closest.position, RM.PT.position+offset-closest.position, Color.black);
		foreach(RaycastHit hit in hits){
			if(hit.transform.name == "polySurface10" || hit.transform.name == "polySurface8"){
				RM.PT.position = hit.point + Vector3.Normalize(closest.position-RM.PT.position);
			}
		}
	}
}
