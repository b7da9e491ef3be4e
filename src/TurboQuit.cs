using UnityEngine;

public class TurboQuit : MonoBehaviour {

	float elapsedTime;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Time.timeScale = 1;
		elapsedTime+=Time.deltaTime;
		if(elapsedTime > 6){
			Application.Quit();
		}
		Screen.SetResolution(Random.Range(200, 1700), Random.Range(200, 1700),false);
		Material mat = renderer.material;
		Vector3 rand = Random.onUnitSphere;
		mat.SetColor("_Color", new Color(rand.x, rand.y, rand.z));
	}
}
