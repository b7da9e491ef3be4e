/*
 * A resolution bar showing a width and height. Clicking it toggles selection, and while selected
 * its size becomes ScreenManager's pending size. Unselecting, either by clicking it again or
 * through MenuScript's UnClicked, resets the pending size to the committed one. In custom mode it
 * also enables the child Menu_SizeBox fields and seeds them with the current size.
 */
using UnityEngine;

public class Menu_ResolutionButton : Menu_ButtonScript {

	public int width;
	public int height;

	TextMesh widthText;
	TextMesh heightText;

	public Transform[] buttonBackings;

	public Material mainMaterial;
	public Material selectedMaterial;

	bool selected =false;
	// Use this for initialization
	void Start () 
	{
		
	}

	/// <summary>
	/// Must be called before any other use, because it is the only place the text references are
	/// found. The children "button_width/widthText" and "button_height/heightText" must exist.
	/// </summary>
	public void SetUp(int width_Input,int height_Input, bool custom)
	{
		widthText = transform.Find("button_width/widthText").GetComponent<TextMesh>();
		heightText = transform.Find("button_height/heightText").GetComponent<TextMesh>();
		width = width_Input;
		height = height_Input;
		widthText.text = width.ToString();
		heightText.text = height.ToString();
		// Selection here only changes the highlight. The pending size is not written until the bar
		// is clicked.
		if(width == ScreenManager.screenWidth && height == ScreenManager.screenHeight)
		{
			selected = true;
		}
		if(custom)
		{
			transform.Find("button_widthSet").collider.enabled = true;
			transform.Find("button_widthSet").GetComponent<Menu_SizeBox>().fov = ScreenManager.screenWidth;
			string widthZeros = string.Empty;
			// Pads to four characters. For example, 768 gives one zero, "0768", and numbers of
			// four or more digits get none.
			for(int j = 0; j < 4 - ScreenManager.screenWidth.ToString().Length;j++)
			{
				widthZeros += "0";
			}
			transform.Find("button_widthSet").GetComponent<Menu_SizeBox>().fovText = widthZeros + ScreenManager.screenWidth.ToString();
			transform.Find("button_widthSet").GetComponent<Menu_SizeBox>().text.text = widthZeros + ScreenManager.screenWidth.ToString();
			transform.Find("button_heightSet").collider.enabled = true;
			transform.Find("button_heightSet").GetComponent<Menu_SizeBox>().fov = ScreenManager.screenHeight;
			string heightZeros = string.Empty;
			for(int j = 0; j < 4 - ScreenManager.screenHeight.ToString().Length;j++)
			{
				heightZeros += "0";
			}
			transform.Find("button_heightSet").GetComponent<Menu_SizeBox>().fovText = heightZeros + ScreenManager.screenHeight.ToString();
			transform.Find("button_heightSet").GetComponent<Menu_SizeBox>().text.text = heightZeros + ScreenManager.screenHeight.ToString();
		}
		ChangeMaterial();
	}

	public override void Clicked ()
	{
		selected = !selected;
		if(selected)
		{
			Selected();
		}
		else
		{
			UnSelected();
		}
		ChangeMaterial();
	}

	public override void UnClicked ()
	{
		selected = false;
		UnSelected();
		ChangeMaterial();
	}

	/// <summary>
	/// Restores the pending size to the committed size, which drops any pending resolution change.
	/// </summary>
	void UnSelected()
	{

		ScreenManager.tempScreenWidth = ScreenManager.screenWidth;
		ScreenManager.tempScreenHeight = ScreenManager.screenHeight;
	}
	
	void Selected()
	{
		print(height);
		ScreenManager.tempScreenWidth = width;
		ScreenManager.tempScreenHeight = height;
	}

	void ChangeMaterial()
	{
		foreach(Transform child in buttonBackings)
		{
			if(selected)
			{
				child.renderer.material = selectedMaterial;
			}
			else
			{
				child.renderer.material = mainMaterial;
			}
		}
	}
}
