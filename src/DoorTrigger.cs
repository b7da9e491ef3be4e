/*
 * Rotates the door to targetY with an eased tween and plays this object's audio, when the player
 * enters this hidden trigger or 80 seconds after start.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour {
	public Transform door; //fill in in inspector
	public float targetY;
	public float time;
	bool activated;
	
	void Start(){
		renderer.enabled = false;
		Invoke("OpenDoor",80);
	}

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")){
            OpenDoor();
        }
    }
	
	void OpenDoor(){
		
	    // The flag stops the timed call and the trigger from opening the door twice.
	    if(!activated){
			iTween.RotateTo(door.gameObject, iTween.Hash("y", targetY, "time", time, "easetype", iTween.EaseType.easeInOutQuad ));
			audio.Play();
			activated = true;
		}
	}
}
