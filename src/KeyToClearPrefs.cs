/*
 * Two debug keys. Holding P wipes all saved preferences except the display, mouse and
 * field-of-view settings, then reloads the scene. Holding M, if a LocationSpawn object exists,
 * clears the player's frozen and rewinding state, makes the body non-kinematic, respawns it there
 * and clears its trail.
 */
using UnityEngine;

public class KeyToClearPrefs : MonoBehaviour {
    
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // GetKey stays true while P is held, so the wipe repeats every frame until the reload
        // takes effect.
        if (Input.GetKey(KeyCode.P))
        {
            // backup
            int width = PlayerPrefs.GetInt("Screen Width");
            // A key that was never saved reads as 0 here, so it is written back as 0 rather than
            // left missing.
            int height = PlayerPrefs.GetInt("Screen Height");
            int fullScreen = PlayerPrefs.GetInt("Full Screen");
            int AA = PlayerPrefs.GetInt("AA");
            float msense = PlayerPrefs.GetFloat("MouseSens");
            int fov = PlayerPrefs.GetInt("Fov");
            int vsync = PlayerPrefs.GetInt("VSync");


            // delete playerprefs
            print("DELETING PLAYER PREFS");
            PlayerPrefs.DeleteAll();

            // restore
            PlayerPrefs.SetInt("Screen Width", width);
            PlayerPrefs.SetInt("Screen Height", height);
            // Full Screen is written back as strictly 0 or 1.
            if (fullScreen > 0)
                PlayerPrefs.SetInt("Full Screen", 1);
            else
                PlayerPrefs.SetInt("Full Screen", 0);
            PlayerPrefs.SetInt("AA", AA);
            PlayerPrefs.SetInt("VSync", vsync);
            PlayerPrefs.SetFloat("MouseSens", msense);
            PlayerPrefs.SetInt("Fov", fov);

            PlayerPrefs.Save();

            // reload level
            Application.LoadLevel(Application.loadedLevel);
        }
        if (Input.GetKey(KeyCode.M))
        {
            if (GameObject.Find("LocationSpawn") != null)
            {
                // The player is unfrozen and made non-kinematic before Spawn, so the respawned
                // body moves under physics at once.
                RM.P.frozen = false;
                RM.P.rewinding = false;
                RM.PR.isKinematic = false;
                GameObject.Find("LocationSpawn").GetComponent<LocationSave>().Spawn();
                RM.P._trail.Clear();
            }
        }
	}
}
