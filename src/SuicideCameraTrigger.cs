/*
 * Once the player enters, moves the camera's pitch limit from (90, -90) to (-80, -90) over about
 * 2.5 seconds.
 */
using UnityEngine;

public class SuicideCameraTrigger : MonoBehaviour {
	
	float t;

	public vp_FPCamera cam;
	bool activated;
	
	void Start(){
	}

	
	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")){
			print ("Activating Suicide Camera Trigger");
            activated = true;
        }
    }
	
	void Update(){
		if(activated){
			if(t<1f)t+=Time.deltaTime/2.5f;
			cam.RotationPitchLimit = Vector2.Lerp(new Vector2(90f,-90f),new Vector2(-80f,-90f),t);
		}
	}
}
