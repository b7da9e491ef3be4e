/*
 * Acts as one of a group of anti-aliasing choice buttons. When shown, it lights up if its level
 * matches the saved one and opens its own menu items. When clicked, it stores its level as pending
 * in ScreenManager.tempAntiA, lights itself and darkens the rest of the group.
 */
using UnityEngine;

public class Menu_AntiAliButton : Menu_ButtonScript {
	
	public int antiA;
	public Transform[] others;
	public Material on, off;

	
	public override void TransitionIn(Transform callingTransform)
	{ 

		transformThatCalledThisOne = callingTransform;
		
		Opened();
	}
	
	public override void Opened(){
		
		if(antiA == ScreenManager.antiA){
			SetMaterial(true);
		}else{
			SetMaterial(false);
		}
		
		foreach(Transform t in menuItems){
			t.gameObject.SetActive(true);
			t.GetComponent<Menu_ButtonScript>().TransitionIn(transform);
		}
		
	}

	public override void Clicked(){
		ScreenManager.tempAntiA = antiA;
		
		foreach(Transform t in others){
			// Every entry in others must carry this same component.
			t.GetComponent<Menu_AntiAliButton>().SetMaterial(false);
		}
		SetMaterial(true);
	
	}
	
	void SetMaterial(bool state){
		if(state){
			renderer.material = on;
		}else{
			renderer.material = off;
		}
	}
}
