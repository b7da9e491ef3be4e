/*
 * Runs a level portal that appears locked or unlocked and, when unlocked and entered by the object
 * named Player, fades to white and loads levelName. A positive unlockSpeed keeps it open only
 * while the player's horizontal speed exceeds that value, and a linked stride keeps it open only
 * while that stride is completed.
 */
using UnityEngine;

public class Teleport : MonoBehaviour {
    public bool unlocked;
    /// <summary>
    /// False until the first Enable or Disable, so that first call always applies its material.
    /// </summary>
    bool m_unlockedSet;
    public string levelName;
    BoostEffect boostEffect;

    public Texture disabledTexture;
    public Texture enabledTexture;

    public Transform stride;
    public float unlockSpeed;
    bool m_speedUnlock;

    public bool unlockTutorialSkip;

    public void Start()
    {
        boostEffect = GameObject.Find("Main Camera").GetComponent<BoostEffect>();

        if (unlockSpeed > 0)
        {
            m_speedUnlock = true;
            // A speed unlock overrides the unlocked flag set in the inspector.
            unlocked = false;
        }

        if (unlocked) 
        {
            Enable();
        }
        else
        {
            Disable();
        }
    }

    void Update()
    {
        if (m_speedUnlock)
        {
            if (RM.P.GetVelocity2D().magnitude > unlockSpeed)
            {
                Enable();
            }
        }

        if(m_speedUnlock)
        {
            if (RM.P.GetVelocity2D().magnitude < unlockSpeed)
            {
                Disable();
            }
        }

        // This runs after the speed check, so when both are set, the stride's state wins each
        // frame.
        if (stride != null
                && stride.GetComponent<PerfectStrideScript>().completed)
        {
            Enable();
        }
        else if(stride != null)
        {
            Disable();
        }

    }

    public void Enable()
    {
        if (!unlocked || !m_unlockedSet)
        {
            renderer.material.SetTexture("_BlendTex", enabledTexture);
            renderer.material.SetColor("_MainColor", new Color(1, 1, 1, 0.95f));
            unlocked = true;
            m_unlockedSet = true;
        }
    }

    public void Disable()
    {
        if (unlocked || !m_unlockedSet)
        {
            renderer.material.SetTexture("_BlendTex", disabledTexture);
            renderer.material.SetColor("_MainColor", new Color(1, 1, 1, 0.15f));
            unlocked = false;
            m_unlockedSet = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (unlocked && other.transform.name == "Player")
        {
            if(unlockTutorialSkip)
            {
                // Entering an exit with unlockTutorialSkip set saves the tutorial as finished
                // before the level changes.
                PlayerPrefs.SetInt("Finished Tutorial", 1);
            }

            StartTransition();
        }
    }
        
    void StartTransition()
    {
        RM.CP.enabled = false;
        GameObject.Find("TutorialCamera").camera.enabled = false;
        boostEffect.PlayFadeToWhite();
        audio.Play();
        // Black-out happens at 0.25 s, during the fade, and the level loads at 0.55 s.
        Invoke("TurnOff", 0.25f);
        Invoke("NextLevel", 0.55f);
    }

    void TurnOff()
    {
        // A camera with an empty culling mask draws only solid black once RM.C is disabled.
        GameObject go = new GameObject();
        Camera c = go.AddComponent<Camera>();
        c.clearFlags = CameraClearFlags.SolidColor;
        c.backgroundColor = new Color(0, 0, 0);
        c.cullingMask = 0;

        RM.C.enabled = false;
    }

    void NextLevel()
    {
        Application.LoadLevel(levelName);
    }
}
