/*
 * Typed number field on the parent TextMesh. It starts with the current screen width or height. A
 * click clears it and starts editing, digits and backspace then edit it, and Enter or UnClicked
 * stops editing. It does not write to ScreenManager.
 */
using UnityEngine;

public class TextFieldScript : Menu_ButtonScript {
	
	TextMesh _text;
	string text;
	bool editting;
	public bool width;
	// Use this for initialization
	void Start () {
		_text = transform.parent.GetComponent<TextMesh>();
		if(width)
		{
			text = Screen.width.ToString();
		}
		else
			text = Screen.height.ToString();
		AdjustText();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(editting)
		{
			// Enter stops editing, but the remaining characters from this frame are still handled,
			// and digits have no length limit.
			foreach (char c in Input.inputString)
			{
				if (c == "\b"[0])
				{
					if (text.Length != 0)
					{
						text = text.Substring(0, text.Length - 1);
					}
				}
				else
				{
					if (c == "\n"[0] || c == "\r"[0])
					{
						editting = false;
					}
					
					if (char.IsDigit(c) )
					{
							text += c;
					}
				}
				AdjustText();
			}
		}
	}
	
	public override void Clicked ()
	{
		text = string.Empty;
		AdjustText();
		editting = true;
	}

	public override void UnClicked ()
	{
		editting = false;
	}
	
	void AdjustText()
	{
		_text.text = text;
	}
}
