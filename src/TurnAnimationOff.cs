/*
 * Hides its renderer; on any trigger entry, sets every target's Animation enabled state to on.
 */
using UnityEngine;

public class TurnAnimationOff : MonoBehaviour {

	public Transform[] targets;
	public bool on = true;
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
	}
	
	void OnTriggerEnter () {
		foreach(Transform t in targets){
			t.GetComponent<Animation>().enabled = on;
		}
	}
}
