/*
 * Plays the player's sound effects each frame from flags and state read through RM, using a pool
 * of AudioSources on this object. One-shot sounds take the first idle source, and a new source is
 * added when all are busy, so the pool grows to the largest number of overlapping sounds. Looping
 * sounds are found again by the clip left on their source. PlayLoop and EndLoop return a source
 * only when they actually start or stop the loop, and callers use that to pick a starting volume
 * or to adjust a loop that is already running.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {
    
    public AudioClip boostSound;
    public AudioClip skateSound;
    public AudioClip jumpSound;
    public AudioClip landingSound;
    public AudioClip scrapingSound;
    public AudioClip waterSplash;
    public AudioClip waterDrown;
    public AudioClip menuAppear;
    public AudioClip windSound;
    public AudioClip hitWall;
    public AudioClip ateIt;
    public AudioClip freezeTime;
    public AudioClip rewindTime;
    public AudioClip unrewindTime;
    public AudioClip diveSound;
    public AudioClip cigSound;

    public AudioClip collectOne;
    public AudioClip collectTwo;
    public AudioClip collectThree;

    public AudioClip shatter;
    public AudioClip strideComplete;
    public AudioClip strideloop;

    PerfectStrideManager cubeManager;

    CigaretteAnimation cigAnim;
    /// <summary>
    /// Together with cigAnim.inProgress, this makes the cigarette sound play once per animation
    /// rather than every frame.
    /// </summary>
    bool cigAnimDone;

    public Transform ateItTransform;

	float airTime;

    /// <summary>
    /// rewindCounter and unrewindCounter hold the current volumes of the two rewind loops so they
    /// can ramp across frames.
    /// </summary>
    float rewindCounter;
    float unrewindCounter;

    int oldCubesCollected;

    /// <summary>
    /// 0 or 1; the drowning sound plays on the change to 1 and is allowed again only after the
    /// player leaves the water.
    /// </summary>
    int underWater;
	
	void Start ()
    {
        cubeManager = GameObject.Find("Game").GetComponent<PerfectStrideManager>();
        if(cubeManager == null)
        {
            Debug.LogError("slajsd");
        }

        cigAnim = GameObject.Find("CighandHolder").GetComponent<CigaretteAnimation>();
        // Registers this component with RM so other code can call PlayShatter and
        // PlayStrideComplete.
        RM.SetSound(this);
	}

    void Update()
    {
        AudioSource a;
        // scraping
        if (RM.P.timeNotGrounded < 0.07 && RM.PR.velocity.magnitude > 0.3f)
        {
            // players not jumping and on ground
            if (RM.P.groundType == 0)
            {
                PlayLoop(scrapingSound);
                a = GetAudioSource(scrapingSound);
                a.volume = Mathf.Clamp01(RM.PR.velocity.magnitude / 50);
            }
        }
        else
        {
            // The scraping loop isn't stopped here; its volume eases toward zero at a rate set by
            // deltaTime, and the null check covers the time before it has ever played.
            a = GetAudioSource(scrapingSound);
            if (a)
                a.volume = Mathf.Lerp(a.volume, 0, Time.deltaTime);
        }

        // Jump
        if (RM.P.playJumpSound)
        {
            a = GetNextAudioSource(true);
            a.PlayOneShot(jumpSound);
            // Request flags are cleared once played, so each request sounds only once.
            RM.P.playJumpSound = false;
        }

        // The boost flag stays set while rewinding, frozen or paused, so the sound plays once
        // those end.
        if (RM.P.boostSound == true && !RM.P.rewinding && !RM.P.frozen && Time.timeScale > 0)
        {
            a = GetNextAudioSource(true);
            a.PlayOneShot(boostSound);
            RM.P.boostSound = false;
        }

        if (RM.P.eatingIt)
        {
            if (!isPlaying(ateIt))
            {
                a = GetAudioSource(ateIt);
                if (a == null)
                    a = GetNextAudioSource(false);
                a.clip = ateIt;
                a.Play();
                a.loop = true;
            }
        }
        else if (isPlaying(ateIt))
        {
            a = GetAudioSource(ateIt);
            a.Stop();
        }

        if (Input.GetKey(KeyCode.Space) || Input.GetButton("Right Skate"))
        {
            // The dive loop plays only while the key is held, the player is airborne, oneReleased
            // is set and the game isn't paused.
            if (!RM.P.grounded && RM.P.oneReleased && Time.timeScale > 0)
            {
                PlayLoop(diveSound);
            }
            else
                EndLoop(diveSound);
        }
        else
            EndLoop(diveSound);

        if (strideloop != null && RM.PSC != null)
        {
            if (RM.PSC.activePerfectStride != null)
            {
                PlayLoop(strideloop);
            }
            else
            {
                EndLoop(strideloop);
            }
        }

        // Landing
        if (!RM.P.grounded)
        {      
            airTime += Time.deltaTime;
        }
        else
        {
            // A landing after more than 0.3 s in the air plays a thud, unless a water splash is
            // pending for the same landing.
            if (airTime > 0.3f && !RM.P.playWaterSplash)
            {
                a = GetNextAudioSource(true);
                a.PlayOneShot(landingSound);
            }
            airTime = 0;
        }
        if(RM.P.playWaterSplash)
        {
            a = GetNextAudioSource(true);
            a.PlayOneShot(waterSplash);
            RM.P.playWaterSplash = false;
        }

        // Player started rewinding -> play sound
        // and play other sound if changing directions
        if (RM.P.rewinding && Time.timeScale > 0)
        {
            // Freeze plays during any rewind; it starts at 0.5, then eases toward 0.6 when rewind
            // is zero and toward silence otherwise.
            a = PlayLoop(freezeTime);
            if(a)
            {
                a.volume = 0.5f;
            }
            else
            {
                a = GetAudioSource(freezeTime);
                a.volume = Mathf.Lerp(a.volume, RM.P.rewind == 0 ? 0.6f : 0, 5 * Time.deltaTime);
                
            }

            // The rewind and unrewind loops start silent and cross-fade by the sign of rewind: the
            // active one ramps up at 5 per second to a cap of 0.6, reaching it in 0.12 s, and the
            // other drops at once to zero.
            a = PlayLoop(rewindTime);
            if (a)
            {
                a.volume = 0;
            }
            else if (RM.P.rewind < 0)
            {
                a = GetAudioSource(rewindTime);
                rewindCounter = Mathf.Clamp(rewindCounter + Time.deltaTime * 5,
                    0, 0.6f);
                a.volume = rewindCounter;
                a = GetAudioSource(unrewindTime);
                unrewindCounter = 0;
                a.volume = unrewindCounter;
            }
            else 
            {
                rewindCounter = Mathf.Clamp(rewindCounter - Time.deltaTime * 5,
                        0, 0.6f);
                a = GetAudioSource(rewindTime);
                a.volume = rewindCounter;
            }

            a = PlayLoop(unrewindTime);
            if (a)
            {
                a.volume = 0;
            }
            else if (RM.P.rewind > 0)
            {
                a = GetAudioSource(rewindTime);
                rewindCounter = 0;
                a.volume = rewindCounter;
                a = GetAudioSource(unrewindTime);
                unrewindCounter = Mathf.Clamp(unrewindCounter + Time.deltaTime * 5,
                    0, 0.6f);
                a.volume = unrewindCounter;
            }
            else
            {
                unrewindCounter = Mathf.Clamp(unrewindCounter - Time.deltaTime * 5,
                        0, 0.6f);
                a = GetAudioSource(unrewindTime);
                a.volume = unrewindCounter;
            }
        }
        else
        {
            // Leaving the rewind stops all three loops and puts each source back at full volume
            // for reuse.
            a = EndLoop(unrewindTime);
            if (a)
                a.volume = 1;
            a = EndLoop(rewindTime);
            if (a)
                a.volume = 1;
            a = EndLoop(freezeTime);
            if (a)
                a.volume = 1;
        }

        if (RM.P.underWater && underWater == 0)
        {
            a = GetNextAudioSource(true);
            a.PlayOneShot(waterDrown);
            underWater = 1;
        }
        else if (!RM.P.underWater)
        {
            underWater = 0;
        }

        // play wind sound when falling from the sky like a baus
        if (airTime > 0.4f 
                && !RM.P.rewinding 
                && !RM.P.eatingIt
                && Time.timeScale > 0)
        {
            a = PlayLoop(windSound);
            if(a)
            {
                a.volume = 0;
            }
            else
            {
                a = GetAudioSource(windSound);
                a.volume = Mathf.Clamp01(airTime / 9);
            }                     
        }
        else
        {
            EndLoop(windSound);
        }

        // Any change in the collected count, up or down, plays one of the three collect clips,
        // chosen by Random.Range(0,3), which returns 0 to 2.
        if (oldCubesCollected != cubeManager.collectedPerfectCubes)
        {
            oldCubesCollected = cubeManager.collectedPerfectCubes;

            AudioClip clipToPlay = null;

            switch(Random.Range(0,3))
            {
                case 0:
                    clipToPlay = collectOne;
                    break;
                case 1:
                    clipToPlay = collectTwo;
                    break;
                case 2:
                    clipToPlay = collectThree;
                    break;
            }

            a = GetNextAudioSource(true);
            a.PlayOneShot(clipToPlay);
        }

        if (cigAnim.inProgress && !cigAnimDone)
        {
            a = GetNextAudioSource(true);
            a.PlayOneShot(cigSound);
            cigAnimDone = true;
        }
        else if (!cigAnim.inProgress)
        {
            cigAnimDone = false;
        }

        // While RM.M.activated is set, every source is stopped at the end of each frame, including
        // any started earlier in the same frame.
        if (RM.M.activated)
        {
            var audios = GetComponents<AudioSource>();
            foreach (var source in audios)
            {
                source.Stop();
            }
        }
    }

    public void PlayShatter()
    {
        var a = GetNextAudioSource(true);
        // The pooled source's volume is reset to 1 so a volume left from earlier use doesn't carry
        // over.
        a.volume = 1;
        a.PlayOneShot(shatter);
    }

    public void PlayStrideComplete()
    {
        if (strideComplete != null)
        {
            var a = GetNextAudioSource(true);
            a.volume = 1;
            a.PlayOneShot(strideComplete);
        }
    }

    /// <summary>
    /// Returns the source only when it starts the loop here; returns null when the clip is already
    /// playing, so the caller knows to adjust its volume instead.
    /// </summary>
    AudioSource PlayLoop(AudioClip audio)
    {
        if (!isPlaying(audio))
        {
            AudioSource a = GetAudioSource(audio);
            if (a == null)
                a = GetNextAudioSource(false);
            a.clip = audio;
            a.Play();
            a.loop = true;
            return a;
        }
        return null;
    }

    /// <summary>
    /// Stops the loop and resets its volume to 1, returning the source only when something was
    /// actually playing.
    /// </summary>
    AudioSource EndLoop(AudioClip audio)
    {
        if (isPlaying(audio))
        {
            AudioSource a = GetAudioSource(audio);
            a.Stop();
            a.volume = 1;
            return a;
        }
        return null;
    }

	/// <summary>
	/// Returns the first source that isn't playing, or adds a new one, so callers always get a
	/// source.
	/// </summary>
	AudioSource GetNextAudioSource(bool oneShot)
	{
        var audios = GetComponents<AudioSource>();
		foreach(AudioSource a in audios)
		{
			if (!a.isPlaying)
				return a;
		}
		return gameObject.AddComponent<AudioSource>();
	}

    bool isPlaying(AudioClip audioClip)
    {
        var audios = GetComponents<AudioSource>();
        foreach (AudioSource a in audios)
        {
            if (a.clip == audioClip && a.isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches by clip alone, so it also finds a stopped source and lets a loop reuse the source it
    /// used before.
    /// </summary>
    AudioSource GetAudioSource(AudioClip audioClip)
    {
        var audios = GetComponents<AudioSource>();
        foreach (AudioSource a in audios)
        {
            if (a.clip == audioClip)
            {
                return a;
            }
        }
        return null;
    }

}
