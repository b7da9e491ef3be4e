/*
 * Places the player at this marker when the scene starts, hides the marker and removes its camera
 * component. Only yaw goes to RM.PT, and only pitch goes to the camera's target and to RM.CHOLD.
 * If boostStart is positive, the player gets a single boost on the first Update.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour {
    public float boostStart;

    bool m_boosted;
    // Use this for initialization
	void Start () {
        renderer.enabled = false;

        RM.PT.position = transform.position;

        // Player yaw goal rotation
        Vector3 playerRotate = new Vector3(0, transform.rotation.eulerAngles.y, 0);
        RM.PT.rotation = Quaternion.Euler(playerRotate);

        // Player startpitch
        Vector3 playerPitch = new Vector3(transform.rotation.eulerAngles.x, 0, 0);
        RM.P.targetCameraRotation = Quaternion.Euler(playerPitch);
        RM.CHOLD.localRotation = Quaternion.Euler(playerPitch);

        Destroy(transform.camera);
	}

    void Update()
    {
        // m_boosted keeps the boost to one time, even though Update runs every frame.
        if (boostStart > 0 && !m_boosted)
        {
            RM.P.Boost(boostStart, true);
            m_boosted = true;
        }
    }
}
