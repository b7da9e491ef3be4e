/*
 * Shows mouse sensitivity as a row of segments in others, with the on material lit up to a
 * fraction of the row. Opened reads the saved value, and Change adds a step, clamps it to min..max
 * and stores it as pending in ScreenManager.tempMouseSens.
 */
using UnityEngine;

public class Menu_MouseSens : Menu_ButtonScript {
	
	public float sens;
	public Transform[] others;
	public Material on, off;

	public float min = 4, max = 8;
	
	public override void TransitionIn(Transform callingTransform)
	{ 

		transformThatCalledThisOne = callingTransform;
		
		Opened();
	}
	
	public override void Opened(){
		
		sens = ScreenManager.mouseSens;
		SetMaterial();
		
	}

	public override void Clicked(){
		
	
	}
	
	public void SetMaterial(){
		// With min 4 and max 8, a sens of 6 gives (6 - 4) / 8 * 2 = 0.5, so of ten segments the
		// first five (i / 10 below 0.5) are lit.
		float fraction = (sens - min) / max * 2;
		for(int i = 0; i < others.Length; i ++){
			if((float)i / others.Length < fraction){
				others[i].renderer.material = on;
			}else{
				others[i].renderer.material = off;
			}
		}
	}
	
	public void Change(float increment){
		
		sens += increment;
		sens = Mathf.Clamp(sens, min, max);
		ScreenManager.tempMouseSens = sens;	
		SetMaterial();
	}
}
