/*
 * Releasing the right mouse button opens URL, and releasing Return plays a sound, turns off this
 * camera and loads the scene at the next build index.
 */
using UnityEngine;



public class KeyLoadsURL : MonoBehaviour
{
	public string URL; //The URL you want to be loaded.
    void Update()
    {
        if (Input.GetMouseButtonUp(1))
        {
            print("loading URL");
            Application.OpenURL(URL);
        }
        
        if (Input.GetKeyUp(KeyCode.Return))
        {
            audio.Play();
            camera.enabled = false;
            LoadNextLevel();
        }
    }

    void LoadNextLevel()
    {
        print("loading next level");
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
