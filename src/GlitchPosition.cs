/*
 * On each frame there is one chance in three (Random.Range(0, 3) gives 0, 1 or 2) that this object
 * jumps to a random local x and y within the bounds, keeping its depth.
 */
using UnityEngine;

public class GlitchPosition : MonoBehaviour {

	public float minX, maxX, minY, maxY;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Random.Range(0, 3) >= 2){
			transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), transform.localPosition.z);
		}
	}
}
