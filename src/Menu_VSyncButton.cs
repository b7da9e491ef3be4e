/*
 * Vertical-sync toggle. It keeps a 0/1 value, shows the off material for 0 and on for anything
 * else, and writes only ScreenManager.tempVsync.
 */
using UnityEngine;

public class Menu_VSyncButton : Menu_ButtonScript {

	int vsync;
	public Material on;
	public Material off;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		
	}

	public override void TransitionIn(Transform callingTransform = null)
	{
		vsync = ScreenManager.vsync;
		SetMaterial();
	}

	public override void Clicked ()
	{
		// Cycles 0, 1, 0. A committed value above 1 becomes 0 on the first click.
		vsync ++;
		if(vsync > 1)
			vsync = 0;
		SetMaterial();
		ScreenManager.tempVsync = vsync;
	}

	void SetMaterial()
	{
		if(vsync == 0)
		{
			renderer.material = off;
		}
		else 
		{
			renderer.material= on;
		}
		
	}
}
