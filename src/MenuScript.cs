/*
 * Opens and closes the pause menu on Escape, pausing time and freeing the cursor while it is open.
 * It also turns left-clicks into raycasts against "Button" objects and calls their Clicked hooks.
 * Before each click it rebuilds its list of every Menu_ButtonScript under it, so bars spawned at
 * runtime are included. A button flagged closeOthersWhenClicked first sends UnClicked to every
 * other listed button.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuScript : MonoBehaviour {
	
	private Camera _menuCam;
	public bool close;
	public bool activated =false;

	public Transform[] toOpen;

	private int levelLoaded;

	List<Transform> buttons = new List<Transform>();
	// Use this for initialization
	void Start () 
	{
		_menuCam = GameObject.Find("Menu Camera").camera;
		GetButtons();
		_menuCam.enabled = false;
		// Hides every direct child whose button is not marked open. Children that have no button
		// script are always hidden.
		CloseAll(transform);
	}

	void OnLevelWasLoaded(int level)
	{
		levelLoaded = Application.isEditor? -1:level;
	}

	void CloseAll(Transform target)
	{
		foreach(Transform child in target)
		{
			if(child.GetComponent<Menu_ButtonScript>())
			{
				if(!child.GetComponent<Menu_ButtonScript>().open)
					child.gameObject.SetActive(false);
			}
			else
				child.gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape) || close)
		{
			// The toggle is ignored in the level named "Glitch".
			if(Application.loadedLevelName != "Glitch")
			{
				activated = !activated;
				close = false;
				_menuCam.enabled = !_menuCam.enabled;
				foreach(Transform child in toOpen)
				{
					child.GetComponent<Menu_ButtonScript>().TransitionIn(transform);
				}
			}
		}
		
		if(activated)
		{
			// Time is paused every frame while the menu is open, except on the title screen.
			if( Application.loadedLevelName != "TitleScreen")
				Time.timeScale = 0;
			Screen.lockCursor = false;
			if(Input.GetButtonDown("Left Skate"))
			{
				
				Ray mouseRay = _menuCam.ScreenPointToRay(Input.mousePosition);
				// Buttons farther than 20 units from the menu camera are not hit. Every button
				// along the ray is clicked, not just the nearest.
				RaycastHit[] hits = Physics.RaycastAll(mouseRay, 20);
				foreach(RaycastHit hit in hits)
				{
					
					if(hit.transform.tag == "Button")
					{
						GetButtons();
						if(hit.transform.GetComponent<Menu_ButtonScript>().closeOthersWhenClicked)
						{
							UnClick(hit.transform.name);
						}

						hit.transform.GetComponent<Menu_ButtonScript>().Clicked();
					}
				}
			}
		}
		else
		{
			

			// Time stays paused if RM.DidTutorialPauseGame() returns true.
			if(!RM.DidTutorialPauseGame())
				Time.timeScale = 1;
			if( Application.loadedLevelName != "TitleScreen")
				Screen.lockCursor = true;
			else 
				Screen.lockCursor = false;
		}
		
		
	}


	public void GetButtons() 
	{
		buttons.Clear ();
		GetButtonsHelper(transform);
	}
	
	private void GetButtonsHelper(Transform child){
		foreach (Transform trans in child) {
			if(trans.GetComponent<Menu_ButtonScript>()) {
				buttons.Add (trans);
			}
			GetButtonsHelper(trans);
		}
	}

	void UnClick(string name)
	{
		for(int i =0; i < buttons.Count;i++)
		{
			// Buttons are matched by name, so any button with the same name as the clicked one is
			// also skipped.
			if(buttons[i].name != name)
				buttons[i].GetComponent<Menu_ButtonScript>().UnClicked();
		}
	}
	
}
