/*
 * When a Player-tagged collider enters the trigger and a Main Camera exists, disables three named
 * cameras and starts BoostEffect's fade to white. The next build index loads 0.75 seconds later in
 * either case.
 */
using UnityEngine;

public class LevelTransition : MonoBehaviour {

	BoostEffect boostEffect;

	// Use this for initialization
	void Start () {
		if(GameObject.Find("Main Camera") != null)
		{
			// Cached once here; StartTransition uses it whenever Main Camera is found.
			boostEffect = GameObject.Find("Main Camera").GetComponent<BoostEffect>();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			StartTransition();
		}
	}
	
	void StartTransition()
	{
		if(GameObject.Find("Main Camera") != null)
		{
			GameObject.Find("Perfect Camera").camera.enabled = false;
			GameObject.Find("UI Camera").camera.enabled = false;
			GameObject.Find("Hand Camera").camera.enabled = false;
			boostEffect.PlayFadeToWhite();
		}
		Invoke("NextLevel", 0.75f);
	}
	
	void NextLevel()
	{
		Application.LoadLevel(Application.loadedLevel+1);
	}
}
