/*
 * Hides its own renderer and keeps objToShow inactive except while a Player-tagged collider is
 * inside this trigger.
 */
using UnityEngine;

public class ShowObjInTrigger : MonoBehaviour {

	public Transform objToShow;
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
		objToShow.gameObject.SetActive(false);
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("Player"))
		{
			objToShow.gameObject.SetActive(true);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.CompareTag("Player"))
		{
			objToShow.gameObject.SetActive(false);
		}
	}
	
}
