/*
 * Quits the game when the Escape key is released.
 */
using UnityEngine;

public class EscapeToQuit : MonoBehaviour {

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
