/*
 * Turns this object every frame so its forward axis points at the object tagged MainCamera, which
 * is found once at Start.
 */
using UnityEngine;

public class TurnToCamera : MonoBehaviour {

	Transform cam;
	// Use this for initialization
	void Start () 
	{
		cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.LookAt(cam.position);
	}
}
