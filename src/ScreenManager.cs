/*
 * Keeps display and input settings twice: committed values, applied and saved to PlayerPrefs, and
 * temp values holding pending edits until ChangeResolution commits them. Load caches the scene's
 * cameras, then loads, mirrors, applies and saves. The private helpers pick the nearest supported
 * resolution and letterbox the cached cameras.
 */
using UnityEngine;


public static class ScreenManager {
	public static int screenHeight;
	public static int screenWidth;
	public static bool fullScreen;
	public static int vsync;
	public static int antiA;
	public static float mouseSens;
	public static int fov;
	
	public static int tempScreenHeight;
	public static int tempScreenWidth;
	public static bool tempFullScreen;
	public static int tempVsync;
	public static int tempAntiA;
	public static float tempMouseSens;
	public static int tempFov;
	
	private static Camera[] cameras;
	private static Camera backgroundCamera;
	
	/// <summary>
	/// Cameras must be cached here before EnforceAspect can use them.
	/// </summary>
	public static void Load () {
		cameras = Object.FindObjectsOfType( typeof(Camera) ) as Camera[];

		LoadResolution();
	}
	
	public static void SaveResolution () {
		PlayerPrefs.SetInt("Screen Width",screenWidth);
		PlayerPrefs.SetInt("Screen Height",screenHeight);
		// Stored as 1 or 0; LoadResolution reads only 1 as full screen.
		if(fullScreen) PlayerPrefs.SetInt("Full Screen",1);
		else PlayerPrefs.SetInt("Full Screen",0);
		PlayerPrefs.SetInt("AA",antiA);
		PlayerPrefs.SetInt("VSync",vsync);
		PlayerPrefs.SetFloat("MouseSens",mouseSens);
		PlayerPrefs.SetInt("Fov",fov);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Missing keys fall back to 1280 x 720 windowed, vsync 0, anti-aliasing 2, mouse sensitivity 6
	/// and field of view 60.
	/// </summary>
	public static void LoadResolution () {
		if (PlayerPrefs.HasKey("Screen Width")) screenWidth = PlayerPrefs.GetInt("Screen Width");
		else screenWidth = 1280;
		if (PlayerPrefs.HasKey("Screen Height")) screenHeight = PlayerPrefs.GetInt("Screen Height");
		else screenHeight = 720;
		if (PlayerPrefs.HasKey("Full Screen")) fullScreen = PlayerPrefs.GetInt("Full Screen") == 1;
		else fullScreen = false;
		
		if (PlayerPrefs.HasKey("VSync")) vsync = PlayerPrefs.GetInt("VSync");
		else vsync = 0;
		if (PlayerPrefs.HasKey("AA")) antiA = PlayerPrefs.GetInt("AA");
		else antiA = 2;
		if (PlayerPrefs.HasKey("MouseSens")) mouseSens = PlayerPrefs.GetFloat("MouseSens");
		else mouseSens = 6;
		if (PlayerPrefs.HasKey("Fov")) fov = PlayerPrefs.GetInt("Fov");
		else fov = 60;
		
		// Temps start equal to the committed values, so edits begin from the current settings.
		tempScreenWidth = screenWidth;
		tempScreenHeight = screenHeight;
		tempFullScreen = fullScreen;
		tempVsync = vsync;
		tempAntiA = antiA;
		tempMouseSens = mouseSens;
		tempFov = fov;
		
		SetResolution();
		
	}
	
	/// <summary>
	/// Commits the pending values, then applies and saves them.
	/// </summary>
	public static void ChangeResolution () {
		screenWidth = tempScreenWidth;
		screenHeight = tempScreenHeight;
		fullScreen = tempFullScreen;
		vsync = tempVsync;
		antiA = tempAntiA;
		mouseSens = tempMouseSens;
		fov = tempFov;
		Debug.Log("Screen width after assignment is:"+ screenWidth + " " + screenHeight + " " + antiA);
		SetResolution();
	}
	
	static void SetResolution () {
		if(fullScreen)
			Screen.SetResolution(screenWidth,screenHeight,fullScreen);
		else
			Screen.SetResolution(screenWidth,screenHeight,fullScreen);
		
		QualitySettings.vSyncCount=vsync;
		QualitySettings.antiAliasing=antiA;
		
		// Only when a Player exists; Main Camera and Perfect Camera must then exist too, or Find
		// returns null.
		if (GameObject.Find("Player")){
			GameObject.Find("Player").GetComponent<PlayerScript>().mouseSensitivity = mouseSens;
			GameObject.Find("Main Camera").GetComponent<Camera>().fieldOfView = fov;
			GameObject.Find("Perfect Camera").GetComponent<Camera>().fieldOfView = fov;
		}
		SaveResolution();
	}
	
	/// <summary>
	/// Returns the index of the supported resolution nearest by height for portrait settings, by
	/// width otherwise; ties keep the earlier entry and an empty list gives 0. E.g. width 1300
	/// against 1280 and 1366 picks 1280 (20 versus 66).
	/// </summary>
	static int ClosestResolution () {
		int closest = int.MaxValue;
		int val = 0;
		bool tallscreen = screenHeight > screenWidth;
		for ( int i = 0; i < Screen.resolutions.Length; i++ ) {
			if ( tallscreen ) {
				if (Mathf.Abs(Screen.resolutions[i].height - screenHeight) < closest ) {
					closest = Mathf.Abs(Screen.resolutions[i].height - screenHeight);
					val = i;
				}
			}
			else if ( Mathf.Abs(Screen.resolutions[i].width - screenWidth) < closest ) {
				closest = Mathf.Abs(Screen.resolutions[i].width - screenWidth);
				val = i;
			}
		}
		return val;
	}
	
	static void EnforceAspect(float wantedAspectRatio, int newWidth, int newHeight) {
		float currentAspectRatio = (float)newWidth / newHeight;
		
		Debug.Log(screenWidth + " x " + screenHeight + " :  " + wantedAspectRatio);
		Debug.Log(Screen.width + " x " + Screen.height + " :  " + currentAspectRatio);
		foreach ( Camera cam in cameras ) {
			// Ratios are compared truncated to two decimals, so 16:9 counts as 1.77.
			if ( (int)(currentAspectRatio*100)/100.0f == (int)(wantedAspectRatio*100)/100.0f ) {
				cam.rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
		
				if( backgroundCamera )
					GameObject.Destroy(backgroundCamera.gameObject);
	
				return;
			} 
			else if(currentAspectRatio > wantedAspectRatio) {
				// Too wide gives side bars: current 2.0 against wanted 1.6 gives inset 0.2, a
				// viewport from x 0.1 with width 0.8.
				float inset = 1.0f - wantedAspectRatio/currentAspectRatio;
				cam.rect = new Rect(inset/2, 0.0f, 1.0f-inset, 1.0f);
			} 
			else {
				// Too tall gives bars top and bottom, computed the same way on height.
				float inset = 1.0f - currentAspectRatio/wantedAspectRatio;
				cam.rect = new Rect(0.0f, inset/2, 1.0f, 1.0f-inset);
			}
		}
		
		// A lowest-depth camera that renders no layers and clears to black fills the bars.
		if(!backgroundCamera) {
			backgroundCamera = (new GameObject("BackgroundCam", typeof(Camera))).camera;
			backgroundCamera.depth = int.MinValue;
			backgroundCamera.clearFlags = CameraClearFlags.SolidColor;
			backgroundCamera.backgroundColor = Color.black;
			backgroundCamera.cullingMask = 0;
		}
	}
}
