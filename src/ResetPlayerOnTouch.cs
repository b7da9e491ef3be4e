/*
 * Reloads the current scene when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class ResetPlayerOnTouch : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("Player"))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
