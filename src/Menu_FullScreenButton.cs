/*
 * Toggle button that shows the on or off material. It writes only ScreenManager.tempFullScreen,
 * and that pending value differing from fullScreen is what makes the apply button pulse.
 */
using UnityEngine;

public class Menu_FullScreenButton : Menu_ButtonScript {

	bool fullScreen;

	public Material on;
	public Material off;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	
	}

	public override void TransitionIn(Transform callingTransform)
	{
		Opened();
	}

	public override void Opened()
	{
		// Each time the menu opens, the committed setting overrides any earlier unapplied toggle.
		fullScreen = ScreenManager.fullScreen;
		SetMaterial();
	}

	public override void Clicked ()
	{
		fullScreen = !fullScreen;
		SetMaterial();
		ScreenManager.tempFullScreen = fullScreen;
	}

	void SetMaterial()
	{
		if(fullScreen)
		{
			renderer.material = on;
		}
		else 
		{
			renderer.material = off;
		}

	}
}
