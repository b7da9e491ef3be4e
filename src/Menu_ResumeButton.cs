/*
 * Sets the close flag on the MenuScript of the Menu transform when clicked; being transitioned in
 * does nothing.
 */
using UnityEngine;

public class Menu_ResumeButton : Menu_ButtonScript {
	public Transform Menu;
	public Material on, off;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public override void TransitionIn(Transform callingTransform = null){
	
	}
	
	public override void Clicked(){
		Menu.GetComponent<MenuScript>().close = true;
	}
}
