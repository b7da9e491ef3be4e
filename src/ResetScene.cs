using UnityEngine;

public class ResetScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.BackQuote))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
