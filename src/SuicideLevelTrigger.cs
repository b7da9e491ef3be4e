/*
 * Hidden trigger that, when the player enters, starts loading the next build-index level
 * asynchronously and saves the Finished Intro flag.
 */
using UnityEngine;

public class SuicideLevelTrigger : MonoBehaviour {
	
	void Start() {
		renderer.enabled = false;
	}

	
	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")){
			StartTransition();
			PlayerPrefs.SetInt("Finished Intro", 1);
        }
    }
	
	void StartTransition () {
		NextLevel();
	}
	
	void NextLevel () {
		Application.LoadLevelAsync(Application.loadedLevel+1);
	}
}
