/*
 * Base class for menu items. It provides empty virtual hooks that MenuScript and parent items
 * call, such as Clicked, UnClicked and TransitionIn, plus inspector flags that MenuScript reads to
 * decide which items start open and which clicks unclick the others.
 */
using UnityEngine;

public class Menu_ButtonScript : MonoBehaviour {

	public Transform[] menuItems;
	public bool closeOthersWhenClicked;
	public bool closeSimilarWhenClicked;
	public bool open;
	public Transform transformThatCalledThisOne;

	public virtual void Clicked()
	{
	}

	public virtual void UnClicked()
	{
	}

	public virtual void TransitionOut()
	{
	}

	public virtual void Closed()
	{

	}

	public virtual void TransitionIn(Transform callingTransform)
	{
	}

	public virtual void Opened()
	{

	}
}
