/*
 * Keeps a board on the transform RM.PT: it snaps to that position after movement each frame, turns
 * smoothly toward the direction of travel and tilts its first child against horizontal mouse
 * motion.
 */
using UnityEngine;

public class HoverBoard : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// The board is detached so it inherits no parent's rotation; LateUpdate places it instead.
		transform.parent = null;
	}
	
	void LateUpdate() {
		
		transform.position = RM.PT.position;
		
		if(Time.timeScale > 0){
			
			Vector3 fwd = RM.PT.rigidbody.velocity;
			// Below a speed of about 0.03 the velocity gives no usable direction, so the board
			// faces the forward of RM.PT.
			if(fwd.sqrMagnitude <= 0.001f)
				fwd = RM.PT.forward;
			
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(fwd, RM.PT.up), Time.deltaTime * 4.5f);
			
			int hVel = 0;
			// Moving the mouse right gives -1 and left gives +1, which turns the helm 16 degrees
			// about its forward axis and shifts it half a unit along x.
			if(Input.GetAxis("Mouse X") > .01f){
				hVel--;
			}else if(Input.GetAxis("Mouse X") < -.01f){
				hVel++;
			}
			
			Transform helm = transform.GetChild(0);
			helm.localRotation = Quaternion.Slerp(helm.localRotation, Quaternion.AngleAxis(16 * hVel, Vector3.forward), 5 * Time.deltaTime);
			helm.localPosition = Vector3.Lerp(helm.localPosition, Vector3.right * hVel * .5f, 5 * Time.deltaTime);
			
		}
	}
}
