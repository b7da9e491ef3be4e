// Plain stand-ins for the camera image effects (vignette, motion blur, noise, colour correction):
// they hold the fields the scripts set; no image is processed.
using UnityEngine;

public class Vignetting : MonoBehaviour {
	public float intensity;
	public float chromaticAberration;
}

public class CameraMotionBlur : MonoBehaviour {
	public float velocityScale;
}

public class NoiseAndGrain : MonoBehaviour {
}

public class ColorCorrectionEffect : MonoBehaviour {
}
