/*
 * Menu item that animates in from the item that opened it, and then opens its own menuItems in
 * turn, so whole submenus cascade open.
 */
using UnityEngine;

public class Menu_Generic : Menu_ButtonScript {

	public override void TransitionIn(Transform callingTransform)
	{

		transformThatCalledThisOne = callingTransform;
		// Tweens from the caller's position to this item's position over 0.2 seconds. iTween then
		// calls Opened on this object when the tween ends.
		iTween.MoveFrom(gameObject, iTween.Hash("position",callingTransform,"time",0.2f,"easeType","easeOutElastic","oncomplete","Opened") );	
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
