/*
 * Shows the Player's speed, ignoring its local vertical motion, as a truncated whole number in
 * this GUIText.
 */
using UnityEngine;

public class PlayerSpeed : MonoBehaviour {

	Rigidbody rig;
	Transform tran;
	
	void Start () {
		rig = GameObject.Find("Player").rigidbody;
		tran = GameObject.Find("Player").transform;
	}
	
	void Update () {
		Vector3 vel = tran.InverseTransformDirection(rig.velocity);
		vel.y = 0;
		guiText.text = (int)Mathf.Abs(vel.magnitude) + "";
	}
}
