/*
 * Acts as a step button: a click passes increment to the Menu_MouseSens on mouseSens, which adds
 * it, clamps it and redraws, so a negative increment lowers the sensitivity.
 */
using UnityEngine;

public class Menu_ChangeMouseSens : Menu_ButtonScript {

	public float increment;
	public Transform mouseSens;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public override void TransitionIn(Transform callingTransform = null){
	
	}
	
	public override void Clicked(){
		mouseSens.GetComponent<Menu_MouseSens>().Change(increment);
	
	}
	
	void SetMaterial(){
	
	}
}
