using UnityEngine;

public class TitleShake : MonoBehaviour {

	public float moveMult = 1;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		float xMouse = Input.mousePosition.x/Screen.width*moveMult;
		float yMouse = Input.mousePosition.y/Screen.height*moveMult;
		iTween.RotateUpdate(gameObject, iTween.Hash("rotation", new Vector3(-(yMouse*10-5*moveMult), 180+(-xMouse)*10+5*moveMult, 0), "time", 1.0f, "islocal",true));
	}
}
