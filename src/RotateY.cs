/*
 * Spins the object about its own up axis by speed each physics step.
 */
using UnityEngine;

public class RotateY : MonoBehaviour {

	public float speed = 0.025f;
	
	void FixedUpdate () {
		transform.RotateAround(transform.up, speed);
	}
}
