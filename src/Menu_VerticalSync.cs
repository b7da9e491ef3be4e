/*
 * A behaviour with empty Start and Update, so it does nothing.
 */
using UnityEngine;

public class Menu_VerticalSync : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    

	}
}
