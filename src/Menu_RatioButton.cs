/*
 * Aspect-ratio button. When clicked, it spawns one Menu_ResolutionButton bar for each built-in
 * resolution matching its width:height ratio and closes the other buttons in closeList. It then
 * refreshes MenuScript's button list so the new bars can be clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class Menu_RatioButton : Menu_ButtonScript {

	public Transform resolutionBar;


	public float width;
	public float height;

	/// <summary>
	/// For example, width 16 and height 10 give 1.6.
	/// </summary>
	float ratio;

	MenuScript menu;

	public Transform[] closeList;

	List<Transform> bars = new List<Transform>();

	void Awake () 
	{
		ratio = width/height;
		menu = GameObject.Find("menu").GetComponent<MenuScript>();
		
	}

	public override void TransitionIn(Transform callingTransform)
	{
		transformThatCalledThisOne = callingTransform;
		Opened();
	}

	public override void Opened()
	{
		// When the menu opens, the button whose ratio matches the current screen size within 0.001
		// clicks itself, so its bars show without input.
		if(Mathf.Abs(ScreenManager.screenWidth/(float)ScreenManager.screenHeight - ratio) < .001f)
		{
			Clicked();
		}
	}

	public override void Closed()
	{
		foreach(Transform bar in bars )
		{
			Destroy(bar.gameObject);
		}
		bars.Clear();
		renderer.material.color = Color.grey;
		print("pooop");
	}

	/// <summary>
	/// Closed runs on every entry in closeList. That is what destroys bars spawned earlier,
	/// including this button's own if it is listed.
	/// </summary>
	public override void Clicked ()
	{
		print("dfjglkf");
		foreach(Transform trans in closeList)
		{
			trans.GetComponent<Menu_ButtonScript>().Closed();
		}
		renderer.material.color = new Color(0.7764706f ,0.20392157f, 0.20392157f);

		// Switching ratio discards any pending size, resetting it to the committed one.
		ScreenManager.tempScreenWidth = ScreenManager.screenWidth;
		ScreenManager.tempScreenHeight = ScreenManager.screenHeight;
		Resolution[] resos = new Resolution[18];
		int[] widths = new int[]{1920,1680,1600,1600,1440,1366,1360,1280,1280,1280,1280,1280,1152,1024,800,720,720,640};
		int[] heights = new int[]{1080,1050,1024,900,900,768,768,1024,960,800,768,720,864,768,600,576,480,480};
		for(int i = 0; i < resos.Length; i++)
		{
			resos[i] = new Resolution();
			resos[i].height = heights[i];
			resos[i].width = widths[i];
		}
		float offset = 0;
		foreach(Resolution reso in resos)
		{
			// With a ratio of 1.6, this matches 1680x1050, 1440x900 and 1280x800, giving three
			// bars at offsets 0, 0.09 and 0.18 along resolutionBar.forward.
			if(Mathf.Abs(reso.width/(float)reso.height - ratio) < .0001)
			{
				var clone = Instantiate(resolutionBar, resolutionBar.position+resolutionBar.forward*offset, resolutionBar.rotation) as Transform;
				clone.gameObject.SetActive(true);


				clone.parent = transform;
				clone.name = "Bar"+offset.ToString();
				bars.Add(clone);
				offset+=0.09f;

				clone.GetComponent<Menu_ResolutionButton>().SetUp(reso.width,reso.height, false);
			}
		}
		// Without this, MenuScript's raycast handler would not send UnClicked to the new bars.
		menu.GetButtons();
	}
}
