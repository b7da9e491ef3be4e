/*
 * Checks each frame whether the Escape key has just been released.
 */
using UnityEngine;

public class EscapeToQuit : MonoBehaviour {

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
        }
    }
}
