/*
 * Provides a field-of-view entry box. A click toggles typing, and while typing, Update reads
 * Input.inputString each frame, builds up to three digits and blinks the text. Enter, Return or a
 * second click calls EndEditing, which parses the digits, clamps them to 1 to 179 and stores the
 * result as pending in ScreenManager.tempFov. The text always shows padded to three digits.
 */
using UnityEngine;

public class Menu_FOVButton : Menu_ButtonScript {
	
	int fov;
	string fovText;
	
	public TextMesh text;
	
	
	bool editing;
	float flickerTime = 1;
	public Transform one, two;
	bool firstStroke = true;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(editing){
			// Strips the zero padding added for display on the last frame, so keys append to the
			// number itself: after typing 7, the display "007" goes back to "7", and a following 5
			// gives "75".
			while(fovText[0] == "0"[0]){
				
				fovText = fovText.Remove(0, 1);
				if(fovText.Length == 0){
					break;
				}
			}
			
			foreach (char c in Input.inputString) {
	            
				// The first key of an edit clears the old value, so typing replaces it.
				if(firstStroke && Input.inputString.Length > 0){
					fovText = string.Empty;
					firstStroke = false;
				}
				
				// Backspace - Remove the last character
	            if (c == "\b"[0]) {
	                
	                if (fovText.Length != 0) {
	                    fovText = fovText.Substring(0, fovText.Length - 1);
	                }
	            }
	            // End of entry
	            else if ((c == "\n"[0]) || (c == "\r"[0])) {
	               EndEditing();
				   return;	
				}
	            else {
	                // Non-digit keys are ignored, and a fourth digit is dropped.
	                if (fovText.Length < 3 && char.IsDigit(c)){
	                    fovText += c;
	                }
	            }
				
				
	        }
			while(fovText.Length<3){
				fovText = "0" + fovText;
			}
			text.text = fovText;
			
			// Falling by 0.02 per frame, the text shows for about 50 frames from 1 down to 0,
			// hides for the next 10, and then the cycle restarts.
			flickerTime -= .02f;
			
			if(flickerTime >= 0){
				text.renderer.enabled = true;
			}else if(flickerTime < 0 && flickerTime >= -.2f){
				text.renderer.enabled = false;
			}else if(flickerTime < -.2f){
				flickerTime = 1;
			}
		}
	}
	
	public override void TransitionIn(Transform callingTransform = null){
		fov = ScreenManager.fov;
		fovText = fov.ToString();
		while(fovText.Length<3){
			fovText = "0" + fovText;
		}
		
		text.text = fovText;
	}
	
	public override void Clicked(){
		
		editing = !editing;
		// Starting the timer at 0 hides the text on the next frame, which marks that editing has
		// begun.
		flickerTime = 0;
		if(!editing){
			EndEditing();
		}
	}
	
	public void EndEditing(){
		firstStroke = true;
		editing = false;
		
		
		// An empty entry reads as 0 and is raised to 1, while "250" becomes 179.
		fov = fovText.Length > 0 ? System.Convert.ToInt32(fovText) : 0;
		
		if(fov < 1){
			fov = 1;
		}else if(fov > 179){
			fov = 179;
		}
		fovText = fov.ToString();
		text.renderer.enabled = true;
				
		while(fovText.Length<3){
			fovText = "0" + fovText;
		}
		flickerTime = 1;
		text.text = fovText;
		ScreenManager.tempFov = fov;
	}
}
