/*
 * Runs a free-fly camera rig for screenshots. Backslash toggles capture mode, and ToggleCameras
 * then enables the capture camera and its info text while disabling every other camera except the
 * one named "Menu Camera". While the mode is on, Update reads held keys each frame. The keys move
 * and turn this rig, dolly the child capture camera, change its field of view, and toggle
 * dithering, motion blur and the info text.
 */
using UnityEngine;

public class CaptureCamera : MonoBehaviour {

	bool camMode = false;
	public float rotAngle;
	public float rotSpeed;
	public float scaleAmount;
	public Transform capCam;
	public float fovSpeed;
	bool showTransform = false;
	public float moveSpeed;
	/// <summary>
	/// Both effects are found among this object's children in Start, so a DitherPost and a
	/// CameraMotionBlur must sit below the rig for the toggles to work.
	/// </summary>
	DitherPost dither;
	CameraMotionBlur blur;
	public TextMesh infoText;
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
		capCam.camera.enabled = false;
		infoText.renderer.enabled = false;
		dither = GetComponentInChildren<DitherPost>();
		blur = GetComponentInChildren<CameraMotionBlur>();
	}

	void ToggleCameras(){
		Camera[] cams = FindObjectsOfType(typeof(Camera)) as Camera[];
		foreach(Camera c in cams){
			// Entering capture mode turns the other cameras off, and leaving it turns all of them
			// back on, whatever state they had before.
			if(c.transform != capCam && c.transform.name != "Menu Camera"){
				c.enabled = !camMode;
			}
		}
		capCam.camera.enabled = camMode;
		infoText.renderer.enabled = camMode;
	}
	
	// Update is called once per frame
	void Update () {
		if(camMode){
			if(Input.GetKey(KeyCode.UpArrow)){
				capCam.Translate(new Vector3(0,0, scaleAmount));
			}
			if(Input.GetKey(KeyCode.DownArrow)){
				
				capCam.Translate(new Vector3(0,0, -scaleAmount));
			}	
			if(Input.GetKey(KeyCode.LeftArrow)){
				
				transform.RotateAroundLocal(Vector3.up, rotAngle/100f);
			}
			if(Input.GetKey(KeyCode.RightArrow)){
				
				transform.RotateAroundLocal(Vector3.up, -rotAngle/100f);
			}
			if(Input.GetKey(KeyCode.Y)){
				
				transform.Rotate(-rotAngle, 0,0);
			}
			if(Input.GetKey(KeyCode.H)){
				
				transform.Rotate(rotAngle, 0,0);
			}
			if(Input.GetKey(KeyCode.LeftBracket)){
				
				// Left bracket divides and right bracket multiplies by fovSpeed on every held
				// frame, so with fovSpeed 1.01 the angle changes about 1% per frame.
				capCam.camera.fieldOfView *= 1/fovSpeed;
			}
			if(Input.GetKey(KeyCode.RightBracket)){
				capCam.camera.fieldOfView *= fovSpeed;
			}
			if(Input.GetKeyDown(KeyCode.Minus)){
				rotAngle -= .05f;
			}
			if(Input.GetKeyDown(KeyCode.Equals)){
				rotAngle += .05f;
			}
			// Every move is a fixed amount per frame, not per second, and right shift makes it
			// four times larger.
			float _moveSpeed = moveSpeed;
			if(Input.GetKey(KeyCode.RightShift)){
				_moveSpeed = moveSpeed * 4;
			}
			
			
			if(Input.GetKey(KeyCode.I)){
				showTransform = true;
				transform.Translate(new Vector3(0,0, _moveSpeed));
			}
			if(Input.GetKey(KeyCode.K)){
				showTransform = true;
				transform.Translate(new Vector3(0,0, -_moveSpeed));
			}	
			if(Input.GetKey(KeyCode.J)){
				showTransform = true;
				transform.Translate(new Vector3(-_moveSpeed,0, 0));
			}
			if(Input.GetKey(KeyCode.L)){
				showTransform = true;
				transform.Translate(new Vector3(_moveSpeed,0, 0));
			}
			if(Input.GetKey(KeyCode.U)){
				showTransform = true;
				transform.Translate(new Vector3(0, -_moveSpeed, 0));
			}
			if(Input.GetKey(KeyCode.O)){
				showTransform = true;
				transform.Translate(new Vector3(0,_moveSpeed, 0));
			}
			// The rig's mesh shows only on frames where a movement key set showTransform, and the
			// flag is cleared at once for the next frame.
			renderer.enabled = showTransform;
			showTransform = false;
			
			if(Input.GetKeyDown(KeyCode.Slash)){
				dither.enabled = !dither.enabled;
			}
			if(Input.GetKeyDown(KeyCode.Period)){
				blur.enabled = !blur.enabled;
			}
			if(Input.GetKeyDown(KeyCode.Comma)){
				infoText.renderer.enabled = !infoText.renderer.enabled;
			}
		}
		
		
		// This check runs whether or not capture mode is on, so the same key both enters and
		// leaves it.
		if(Input.GetKeyDown(KeyCode.Backslash)){
			print("cam mode");
			camMode = !camMode;
			ToggleCameras();
		}
	}
}
