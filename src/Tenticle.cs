/*
 * Makes a joint chain wriggle: each frame it turns every joint by a random amount up to one degree
 * per axis. It starts at the first child and follows first children down to the joint named
 * "joint6".
 */
using UnityEngine;

public class Tenticle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        Move(transform.GetChild(0));
	}

    void Move(Transform joint)
    {
        joint.Rotate(
            Random.RandomRange(-1.0f,1.0f),
            Random.RandomRange(-1.0f, 1.0f),
            Random.RandomRange(-1.0f, 1.0f));

        if(joint.name != "joint6")
        {
            Move(joint.GetChild(0));
        }
    }
}
