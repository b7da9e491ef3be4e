/*
 * Hides its own renderer at start and plays its audio the first time an object tagged Player
 * enters its trigger. Later entries do nothing.
 */
using UnityEngine;

public class MusicStingTrigger : MonoBehaviour {

	bool played;
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if(!played )
		{
			if(other.CompareTag("Player"))
			{
				audio.Play();
				played = true;
			}
		}
	}
}
