/*
 * Makes a cube bob up and down by one unit each second while it slowly spins about its up axis.
 */
using UnityEngine;

public class PerfectCubeAnim : MonoBehaviour {

	void Start()
	{
		
		iTween.MoveAdd(gameObject, iTween.Hash("time",1,"y",1,"looptype",iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutSine));
	}
	
	void FixedUpdate()
	{
		transform.RotateAroundLocal(Vector3.up, 0.025f);
	}
	
}
