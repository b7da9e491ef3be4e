/*
 * Plays a sound, optionally fades the camera to opaque over 0.75 seconds, and loads a scene after
 * the same delay when a key is released. The configured key loads levelToLoad, or the next build
 * index when it is empty. Once the tutorial is saved as finished, right mouse loads LoadMusic and
 * Z loads Bedroom.
 */
using UnityEngine;

public class KeyToNextScene : MonoBehaviour {

	public KeyCode key;
	public string levelToLoad;
	int finishedTut;

	public GameObject tutSkipText;
	public bool cameraFade = true;
	// Use this for initialization
	void Start () {
		tutSkipText.SetActive(false);
		if(PlayerPrefs.GetInt("Finished Tutorial", 0) > 0)
		{
			finishedTut = 1;
			tutSkipText.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyUp(key))
		{
			audio.Play();
			if(cameraFade){
			iTween.CameraFadeAdd();
			iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.75f));
			}
			// The delay matches the fade time, so the scene changes as the fade completes.
			Invoke("LoadNextLevel", 0.75f);
		}
		
		if(Input.GetMouseButtonUp(1) && finishedTut > 0)
		{
			audio.Play();
			if(cameraFade){
			iTween.CameraFadeAdd();
			iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.75f));
			}
			levelToLoad = "LoadMusic";
			Invoke("LoadNextLevel", 0.75f);
		}
		if(Input.GetKeyUp(KeyCode.Z) && finishedTut > 0)
		{
			audio.Play();
			if(cameraFade){
			iTween.CameraFadeAdd();
			iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.75f));
			}
			levelToLoad = "Bedroom";
			Invoke("LoadNextLevel", 0.75f);
		}
	}
	
	void LoadNextLevel()
	{
		print("loading next level");
		if(levelToLoad == string.Empty)
		{
			Application.LoadLevel(Application.loadedLevel+1);
		}
		else
		{
			Application.LoadLevel(levelToLoad);
		}
	}
}
