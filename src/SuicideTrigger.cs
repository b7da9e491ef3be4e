/*
 * Enables the assigned dither effect, disabled at start, once the player enters this trigger.
 */
using UnityEngine;

public class SuicideTrigger : MonoBehaviour {
	
	public DitherPost dither;
	
	void Start(){
		dither.enabled = false;
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")){
			print ("Activating Suicide Trigger");
			dither.enabled= true;
        }
    }
}
