/*
 * Slides the credits to toX while Space is held and back to fromX on release. Each tween is named,
 * so starting one stops the other and the two moves never fight.
 */
using UnityEngine;

public class CreditsMenu : MonoBehaviour {
    public float toX;
    public float fromX;
    public float time;
    
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            MoveIn();
        }
        else if (Input.GetKeyUp(KeyCode.Space))
        {
            MoveOut();
        }
	}

    void MoveIn()
    {
        iTween.StopByName("out");
        iTween.MoveTo(gameObject, iTween.Hash(
            "x", toX, "time", time, "name", "in", "easetype", iTween.EaseType.easeOutExpo));
    }
    void MoveOut()
    {
        iTween.StopByName("in");
        iTween.MoveTo(gameObject, iTween.Hash(
            "x", fromX, "time", time, "name", "out", "easetype", iTween.EaseType.easeOutExpo));
    }
}
