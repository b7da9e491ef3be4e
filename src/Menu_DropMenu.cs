/*
 * A menu item that, when clicked, activates each item in menuItems and starts their TransitionIn
 * with itself as the caller. Each item must carry a Menu_ButtonScript.
 */
using UnityEngine;

public class Menu_DropMenu : Menu_ButtonScript {
	

	public override void Clicked ()
	{
		Opened();
	}

	public override void Opened()
	{
		foreach(Transform menuItem in menuItems)
		{
			menuItem.gameObject.SetActive(true);
			menuItem.GetComponent<Menu_ButtonScript>().TransitionIn(transform);
		}
	}
}
