// Plain stand-in for the first-person camera that the bedroom's walking body uses: it holds the pitch limit.
using UnityEngine;

public class vp_FPCamera : MonoBehaviour {
	public Vector2 RotationPitchLimit = new Vector2(90, -90);
}
