/*
 * Shows a fixed goal speed once and rewrites the player's current horizontal speed every frame,
 * rounded down and padded to two digits: 7.9 shows as "07" and 123 as "123".
 */
using UnityEngine;

public class SpeedGateScript : MonoBehaviour {
    public float speedGoal;
    public Transform playerSpeed;
    public Transform goalSpeed;

    TextMesh playerSpeedText;
    TextMesh goalSpeedText;
	// Use this for initialization
	void Start ()
    {
        playerSpeedText = playerSpeed.GetComponent<TextMesh>();
        goalSpeedText = goalSpeed.GetComponent<TextMesh>();
        goalSpeedText.text = speedGoal.ToString();
	}

    void Update ()
    {
        int i = Mathf.FloorToInt(RM.P.GetVelocity2D().magnitude);
        string text = string.Empty;
        if (i < 10)
            text = "0";
        text += i.ToString();

        playerSpeedText.text = text;
	}
}
