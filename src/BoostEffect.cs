/*
 * Plays a short camera "boost" pulse by using iTween to tween vignette chromatic aberration and
 * intensity, camera field of view and motion-blur velocity scale, then easing them back. Update
 * watches a flag on RM.P and starts PlayBoostEffect, which clears that flag so that one request
 * plays one pulse. When the aberration ramp completes, CoolDownEffect runs the slower return
 * tweens. Each tween writes its value through the setter named in its "onupdate" entry, and
 * PlayFadeToWhite and PlayFadeIntro reuse those setters for a fade out and an intro fade in.
 */
using UnityEngine;

public class BoostEffect : MonoBehaviour {

	public Vignetting vignetteScript;
	public CameraMotionBlur blurScript;
	
	private Camera cam;
	public float maxAbberation;
	public float maxWhiteVignette;
	public float maxBlur;
	public float fovToAdd;
	private float camOriginalFOV;
	private float originalBlur;
	/// <summary>
	/// Base duration: the ramp up lasts time/4 and the cool-down lasts time*3, so time = 2 gives a
	/// 0.5 s rise and a 6 s return.
	/// </summary>
	public float time;
	
	void Awake () {
		cam = GetComponent<Camera>();
		// This value is replaced every frame in Update by ScreenManager.fov, so the boost target
		// follows the current FOV setting.
		camOriginalFOV = cam.fov;
		originalBlur = blurScript.velocityScale;
	}
	
	void Update () {
		camOriginalFOV = ScreenManager.fov;
		// The pulse is held back while RM.P.rewinding or RM.P.frozen is set; the flag stays set,
		// so the pulse plays on the first frame that both clear.
		if(RM.P.boostEffect && !RM.P.rewinding && !RM.P.frozen)
			PlayBoostEffect();
	}

	public void PlayBoostEffect()
	{
		// Clearing the flag before starting the tweens keeps Update from restarting them every
		// frame.
		RM.P.boostEffect = false;
		// Only this tween has an "oncomplete", so the return phase starts once the aberration peak
		// is reached.
		iTween.ValueTo(vignetteScript.gameObject, iTween.Hash("from", vignetteScript.chromaticAberration, "to", maxAbberation, "time", time/4f, 
			"onupdate", "AbberationUpdate", "easetype", iTween.EaseType.easeOutCirc, "oncomplete", "CoolDownEffect"));
		
		iTween.ValueTo(vignetteScript.gameObject, iTween.Hash("from", -400, "to", -maxWhiteVignette, "time", time/4f, 
			"onupdate", "VignetteUpdate", "easetype", iTween.EaseType.easeOutCirc));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", cam.fov, "to", camOriginalFOV + fovToAdd, "time", time/4f, 
			"onupdate", "FOVUpdate", "easetype", iTween.EaseType.easeOutCirc));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", blurScript.velocityScale, "to", maxBlur, "time", time/4f, 
			"onupdate", "BlurUpdate", "easetype", iTween.EaseType.easeOutCirc));
	}
	
	private void CoolDownEffect()
	{
		iTween.ValueTo(vignetteScript.gameObject, iTween.Hash( "to", (0), "from", maxAbberation, "time", time*3, 
			"onupdate", "AbberationUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		
		iTween.ValueTo(vignetteScript.gameObject, iTween.Hash("to", 0, "from", -maxWhiteVignette, "time", time*3, 
			"onupdate", "VignetteUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		
		iTween.ValueTo(vignetteScript.gameObject, iTween.Hash("to", (camOriginalFOV), "from", camOriginalFOV + fovToAdd, "time", time*3, 
			"onupdate", "FOVUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		
		iTween.ValueTo(gameObject, iTween.Hash("to", originalBlur, "from", maxBlur, "time", time*3, 
			"onupdate", "BlurUpdate", "easetype", iTween.EaseType.easeOutCirc));
	}
	
	private void AbberationUpdate(float f)
	{
		vignetteScript.chromaticAberration = f;
	}
	
	private void VignetteUpdate(float f)
	{
		vignetteScript.intensity = f;
	}
	
	private void FOVUpdate(float f)
	{
		cam.fov = f;
	}
	
	private void BlurUpdate(float f)
	{
		blurScript.velocityScale = f;
	}
	
	public void PlayFadeToWhite()
	{
		// This overwrites the shared field, so later boosts use it too: their ramp becomes 0.5/4 =
		// 0.125 s and their cool-down 1.5 s.
		time = 0.5f;
		iTween.ValueTo(vignetteScript.gameObject, iTween.Hash("from", vignetteScript.chromaticAberration, "to", maxAbberation* 50f, "time", time, 
			"onupdate", "AbberationUpdate", "easetype", iTween.EaseType.easeOutCirc));
		
		iTween.ValueTo(vignetteScript.gameObject, iTween.Hash("from", 0, "to", 700, "time", time, 
			"onupdate", "VignetteUpdate", "easetype", iTween.EaseType.linear));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", cam.fov, "to", camOriginalFOV - fovToAdd, "time", time, 
			"onupdate", "FOVUpdate", "easetype", iTween.EaseType.easeOutCirc));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", blurScript.velocityScale , "to", maxBlur * 100, "time", time, 
			"onupdate", "BlurUpdate", "easetype", iTween.EaseType.easeOutCirc));
	}
	
	public void PlayFadeIntro()
	{
		// The local variable hides the field, so the intro runs for 4 s without changing the boost
		// timing.
		float time = 4;
		iTween.ValueTo(vignetteScript.gameObject, iTween.Hash( "to", (0), "from", maxAbberation, "time", time, 
			"onupdate", "AbberationUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		
		iTween.ValueTo(vignetteScript.gameObject, iTween.Hash("to", 0, "from", -maxWhiteVignette, "time", time, 
			"onupdate", "VignetteUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		
		iTween.ValueTo(vignetteScript.gameObject, iTween.Hash("to", (camOriginalFOV), "from", camOriginalFOV - (fovToAdd * 3), "time", time, 
			"onupdate", "FOVUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		
		iTween.ValueTo(gameObject, iTween.Hash("to", originalBlur, "from", maxBlur, "time", time, 
			"onupdate", "BlurUpdate", "easetype", iTween.EaseType.easeOutCirc));
	}
}
