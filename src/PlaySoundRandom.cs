/*
 * Plays the attached audio again and again, waiting a random time between minTime and maxTime
 * before each play.
 */
using UnityEngine;

public class PlaySoundRandom : MonoBehaviour {

    public float minTime;
    public float maxTime;
	// Use this for initialization
	void Start () 
    {
        Invoke("Play", Random.Range(minTime, maxTime));
	}

    void Play()
    {
        audio.Play();
        Invoke("Play", Random.Range(minTime, maxTime));
    }
}
