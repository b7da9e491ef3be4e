/*
 * A four-digit numeric entry box for a custom screen width or height. Clicked starts editing,
 * Update reads typed digits into the shown text and blinks it, and EndEditing parses the text,
 * clamps it and writes it to ScreenManager's pending size. Clicking one box also ends editing on
 * its paired box and the FOV button, so that box commits whatever value it holds.
 */
using UnityEngine;

public class Menu_SizeBox : Menu_ButtonScript {

	public int fov;
	public string fovText;
	public TextMesh text;
	public Transform other;
	public Transform other2;
	bool editing;
	public bool height;
	/// <summary>
	/// Starts true so the first Update clears editing, and EndEditing sets it again so the
	/// following Update clears editing before any keys are read.
	/// </summary>
	bool stopEditing = true;
	/// <summary>
	/// Counts down 0.02 per frame. From 1 the text stays visible for about 50 frames, then is
	/// hidden for about 10 frames before the count resets.
	/// </summary>
	float flickerTime = 1;
	bool firstStroke = true;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if(stopEditing)
		{
			editing = false;
			stopEditing = false;
		}
		if(editing)
		{

			fovText = text.text;

			// Leading zeros are removed first so that typed digits extend the real number: "0768"
			// becomes "768" before more keys are added.
			while(fovText[0] == '0')
			{
				fovText = fovText.Remove(0,1);
				if(fovText.Length == 0)
					break;
			}
			foreach (char c in Input.inputString)
			{
				// The first key after editing starts replaces the old value instead of appending
				// to it.
				if(firstStroke)
				{
					fovText = string.Empty;
					firstStroke = false;
				}

				if (c == "\b"[0])
				{
					if (fovText.Length != 0)
					{
						fovText = fovText.Substring(0, fovText.Length - 1);
					}
				}
				else
				{
					if (c == "\n"[0] || c == "\r"[0])
					{
						EndEditing();
						return;
					}
					
					// Digits past the fourth are ignored and non-digit keys are dropped.
					if (fovText.Length < 4 && char.IsDigit(c) )
					{
						fovText += c;
					}
				}
			}
			while(fovText.Length < 4)
			{
				fovText = "0" + fovText;
			}
			text.text = fovText;
			Debug.Log("sup");
			flickerTime -= 0.02f;
			if(flickerTime >= 0 )
			{
				text.renderer.enabled = true;
			}
			else if(flickerTime < 0 && flickerTime >= -0.2f)
			{
				text.renderer.enabled = false;
			}
			else if(flickerTime < -0.2f)
			{
				flickerTime = 1;
			}
		}
	}

	public override void TransitionIn (Transform callingTransform = null)
	{
	}

	public override void Clicked ()
	{

		print("Clicked "+transform.name);
		editing = !editing;
		if(!editing)
			EndEditing();
		// Starting at zero makes the text hide on the very next frame, so the blink begins at
		// once.
		flickerTime = 0;
		other.GetComponent<Menu_SizeBox>().EndEditing();
		other2.GetComponent<Menu_FOVButton>().EndEditing();
	}

	public void EndEditing()
	{
		firstStroke = true;
		editing =false;
		fov = fovText.Length > 0 ? System.Convert.ToInt32(fovText): 0;

		// Any entry below 100, including an empty one, becomes 100. For example, typing "50"
		// commits 100 and shows "0100".
		if(fov < 100)
			fov = 100;

		fovText = fov.ToString();
		text.renderer.enabled = true;

		while(fovText.Length < 4)
		{
			fovText = "0" + fovText;
		}
		flickerTime = 1;
		text.text = fovText;
		stopEditing = true;
		if(height)
		{
			ScreenManager.tempScreenHeight = fov;
		}
		else
			ScreenManager.tempScreenWidth = fov;

		editing = false;

		print("ending editing on "+transform.name +" "+editing);
	}
}
