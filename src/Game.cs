/*
 * Sets up a scene at start: it caps the frame rate, loads the menu and the player, and hands them
 * and the cameras to RM. It then starts RM's update coroutine and loads the screen settings.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public bool player = true;
	public bool menu = true;
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		transform.position = new Vector3(0, 0, 0);
		
		if(menu){
			GameObject go = Instantiate(Resources.Load("Menu")) as GameObject;
			RM.SetMenu( go.transform.Find("menu").GetComponent<MenuScript>() );
		}
		
		if(player){
			GameObject go;
			if(GameObject.Find("Player")){
				go = GameObject.Find("Player");
			}else{
				go = Instantiate(Resources.Load("Player")) as GameObject;
			}
			
			// Renamed so that later lookups by "Player" find it, since a freshly instantiated
			// prefab carries a "(Clone)" suffix.
			go.name = "Player";
			RM.SetPlayer( go.transform );
			// The three camera objects are found by name, so they must exist once the player is in
			// place.
			RM.SetCamera( (GameObject.Find("Main Camera")).camera, (GameObject.Find ("Perfect Camera")).camera, (GameObject.Find("Camera Holder Pitch")).transform );
			
			if(GameObject.Find("LocationSpawn")!=null){
	    		GameObject.Find("LocationSpawn").GetComponent<LocationSave>().Initialize();
	    	}
			
		}
		
		StartCoroutine( RM.Update() );
		
		ScreenManager.Load();
	}
}
