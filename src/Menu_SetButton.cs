/*
 * Apply button. Every frame it compares each pending ScreenManager setting with its committed
 * value, and if any differ it pulses between grey and red. Clicking it calls
 * ScreenManager.ChangeResolution and sets it back to grey.
 */
using UnityEngine;

public class Menu_SetButton : Menu_ButtonScript {
	
	float fakeTime = 0;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Advances per frame, not per second. sin(fakeTime*10) therefore repeats about every 63
		// frames, and because Color.Lerp clamps, it stays grey for the negative half of each
		// cycle.
		fakeTime+=.01f;
		bool set = false;
		if(ScreenManager.tempFov!=ScreenManager.fov)
		{
			set = true;
		}
		else if(ScreenManager.tempAntiA!=ScreenManager.antiA)
		{
			set = true;
		}
		else if(ScreenManager.tempFullScreen!=ScreenManager.fullScreen)
		{
			set = true;
		}
		else if(ScreenManager.tempMouseSens!=ScreenManager.mouseSens)
		{
			set = true;
		}
		else if(ScreenManager.tempScreenHeight!=ScreenManager.screenHeight)
		{
			set = true;
		}
		else if(ScreenManager.tempScreenWidth!=ScreenManager.screenWidth)
		{
			set = true;
		}
		else if(ScreenManager.tempVsync!=ScreenManager.vsync)
		{
			set = true;
		}


		// When nothing differs, the colour is left as it was, so only Clicked resets it to grey.
		if(set)
		{
			renderer.material.color = Color.Lerp(Color.grey, Color.red, Mathf.Sin(fakeTime*10));
		}
	}

	public override void Clicked ()
	{
		ScreenManager.ChangeResolution();

		renderer.material.color = Color.grey;
	}
}
