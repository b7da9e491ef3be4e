/*
 * Blinks the renderer: it toggles visibility every frequency seconds, starting at once, so one
 * full blink takes twice that time.
 */
using UnityEngine;

public class FlashText : MonoBehaviour {

    public float frequency;
	// Use this for initialization
	void Start () {
        InvokeRepeating("ToggleOnOff", 0, frequency);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void ToggleOnOff()
    {
        if(renderer.enabled)
        {
            renderer.enabled = false;
        }
        else
        {
            renderer.enabled = true;
        }
    }
}
