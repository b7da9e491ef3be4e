/*
 * Quits the application on a click, or loads the scene named "TurboQuit" instead when turbo is
 * set.
 */
using UnityEngine;

public class Menu_CloseButton : Menu_ButtonScript {
	
	public Material on, off;
	public bool turbo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public override void TransitionIn(Transform callingTransform = null){
	
	}
	
	public override void Clicked(){
		Debug.Log("closing");
		if(turbo){
			Application.LoadLevel("TurboQuit");
		}else{
			// Application.Quit has no effect inside the editor.
			Application.Quit();
		}
	
	}
}
