/*
 * Offers a custom resolution entry. When opened, it acts as if clicked if the saved resolution is
 * not among those the display reports. A click closes the buttons in closeList, clones the
 * resolution bar template under this button and fills it with the saved size. It also shows a
 * caution and has the menu gather its buttons again. While a bar exists, Update watches for the
 * screen size to differ from the size at click time or last written, and writes the new size out
 * once, to the bar too. Closed destroys the clones.
 */
using UnityEngine;
using System.Collections.Generic;

public class Menu_CustomButton : Menu_ButtonScript {
	
	
	public Transform resolutionBar, caution;
	List<Transform> bars = new List<Transform>();

	Transform bar;
	
	public Transform[] closeList;
	public float width, height;
	MenuScript menu;
	
	public float startWidth, startHeight;
	// Use this for initialization
	void Awake () {
		menu = GameObject.Find("menu").GetComponent<MenuScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(bar != null){
			// A window resize after the click, for example from 1280 by 720 to 1600 by 900,
			// arrives here, and the new size is written to both the pending and saved values and
			// to PlayerPrefs at once.
			if(startWidth != Screen.width || startHeight != Screen.height){
				
				
				ScreenManager.tempScreenWidth = Screen.width;
				ScreenManager.tempScreenHeight = Screen.height;
				
				ScreenManager.screenWidth = Screen.width;
				ScreenManager.screenHeight = Screen.height;
				bar.GetComponent<Menu_ResolutionButton>().SetUp(Screen.width, Screen.height, true);
				PlayerPrefs.SetInt("Screen Width", Screen.width);
				PlayerPrefs.SetInt("Screen Height", Screen.height);
				startWidth = Screen.width;
				startHeight = Screen.height;
				
			}
		}
	}

	public override void TransitionIn(Transform callingTransform){

		transformThatCalledThisOne = callingTransform;
		
		Opened();
	}
	
	public override void Opened(){
		
		
		bool disable = true;
		foreach(Resolution r in Screen.resolutions){
			// A match needs both width and height to be equal; the refresh rate is not compared.
			if(r.width == ScreenManager.screenWidth && r.height == ScreenManager.screenHeight){
				disable = false;
			}
		}
		
		if(disable){
			Clicked();
		}
	}
	
	public override void Closed(){
		
		foreach(Transform t in bars){
			// A destroyed bar compares equal to null in Unity, so the check on bar in Update stops
			// passing after this.
			Destroy(t.gameObject);
		}
		caution.gameObject.SetActive(false);
		
		bars.Clear();
	}

	public override void Clicked(){
		foreach(Transform t in closeList){
			t.GetComponent<Menu_ButtonScript>().Closed();
		}
		startWidth = ScreenManager.screenWidth;
		startHeight = ScreenManager.screenHeight;
			
		ScreenManager.tempScreenWidth = ScreenManager.screenWidth;
		ScreenManager.tempScreenHeight = ScreenManager.screenHeight;
		
		
		// The clone reuses the template's position and rotation, and parenting it afterwards keeps
		// that world pose.
		bar = Instantiate(resolutionBar, resolutionBar.position, resolutionBar.rotation) as Transform;
		bar.gameObject.SetActive(true);
		bar.parent = transform;
		
		
		bars.Add(bar);
		
		bar.GetComponent<Menu_ResolutionButton>().SetUp(ScreenManager.screenWidth, ScreenManager.screenHeight, true);
		
		
		caution.gameObject.SetActive(true);
		// GetButtons is called after the clone exists, so the menu can include the new bar.
		menu.GetButtons();
	}
}
