/*
 * Loads TitleScreen if the saved Finished Intro flag is positive, else Bedroom.
 */
using UnityEngine;

public class DecideIntro : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("Finished Intro", 0) > 0)
		{
			Application.LoadLevel("TitleScreen");
		}
		else
		{
			Application.LoadLevel("Bedroom");
		}
	}
}
