/*
 * Drives the end-credits sequence with one countdown timer. Random glitches come first, each
 * swapping a sound, a noise effect, maybe a color effect and a text object, with gaps set by
 * FillTimer. Then each credit shows for two seconds and the last for five. After the last credit a
 * degauss object appears, and the vignette and volume climb as the timer runs out. The camera then
 * flickers, a degauss sound plays, and when it ends the next level loads.
 */
using UnityEngine;

public class GlitchManager : MonoBehaviour {

	public int numberOfGlitches;
	public NoiseAndGrain[] noise;
	public ColorCorrectionEffect[] colors;
	public Transform[] text;
	public Vignetting vignette;
	public Transform[] credits;
	int creditsIndex = 0;
	public AudioClip[] clips;
	public Transform degauss;
	int numShorts;
	float timer = 0;
	bool playedDeguassNoise = false;
	// Use this for initialization
	void Start () {
		// Sets how many short gaps come before the next long pause; the integer Random.Range
		// excludes its upper bound, so the count is 5 to 14.
		numShorts = Random.Range(5, 15);
		foreach(Transform t in credits){
			t.gameObject.SetActive(false);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)){
			NextGlitch();
		}
		timer = timer - Time.deltaTime < 0 ? 0 : timer - Time.deltaTime;
		if(timer <= 0 && creditsIndex < credits.GetLength(0)){
			
			if(numberOfGlitches > 0){
				numberOfGlitches--;
				NextGlitch();
				
				FillTimer();
				
			}else{
			
				if(creditsIndex < credits.GetLength(0)){
					NextCredits();
				}
				timer = 2;
				// From the last credit on, the display time becomes five seconds; creditsIndex is
				// raised only after NextCredits has used it.
				if(creditsIndex >= credits.GetLength(0)-1){
					timer = 5;
				}
				creditsIndex ++;
			}
		}
		
		if(creditsIndex >= credits.GetLength(0)){
			
		
		
			degauss.gameObject.SetActive(true);
			// As timer falls from 5 to 0, the intensity rises from about 20 to 1000 and the volume
			// from about 0.15 to 0.67.
			vignette.intensity = 100/Mathf.Abs(timer+.1f);
			audio.volume = 1/Mathf.Abs(timer+1.5f);
		}
		
		if(creditsIndex >= credits.GetLength(0)){
			if(timer < .5f){
				// Flipping the camera on every frame below half a second gives a strobe.
				camera.enabled = !camera.enabled;
			}
			if(!degauss.GetComponent<AudioSource>().isPlaying && timer < .5f){
				
				// The first time the degauss sound is found idle it starts; the next time it is
				// idle it has finished, and the next scene loads.
				if(!playedDeguassNoise){
					playedDeguassNoise = true;
					
					degauss.GetComponent<AudioSource>().Play();
				}else{
					
					Application.LoadLevel(Application.loadedLevel + 1);	
				}
			}
			if(timer < .23f){
				camera.enabled = false;
				audio.Stop();
			}
		}
		
	}
	
	void NextGlitch(){
			audio.clip = clips[Random.Range(0, clips.GetLength(0))];
			audio.pitch = Random.Range(.25f, 1.5f);
			audio.Play();
			foreach(Transform t in text){
				
				t.gameObject.SetActive(false);
				
			}
			foreach(NoiseAndGrain n in noise){
				n.enabled = false;
			}
			foreach(ColorCorrectionEffect c in colors){
				c.enabled = false;
			}
			noise[Random.Range(0, noise.GetLength(0))].enabled = true;
			colors[Random.Range(0, colors.GetLength(0))].enabled = Random.Range(0f, 1f) < .5f;
			text[Random.Range(0, text.GetLength(0))].gameObject.SetActive(true);
	}
	
	void NextCredits(){
		foreach(Transform t in text){
				t.gameObject.SetActive(false);
		}
		foreach(Transform t in credits){
				t.gameObject.SetActive(false);
		}
		foreach(NoiseAndGrain n in noise){
				n.enabled = false;
		}
		foreach(ColorCorrectionEffect c in colors){
				c.enabled = false;
		}
		
		audio.clip = clips[0];
		audio.Play();
		audio.pitch = 1+creditsIndex;
		
		if(creditsIndex < credits.GetLength(0)-1){
			print("credits index: " + creditsIndex);
			// The noise array needs an entry for every credit except the last.
			noise[creditsIndex].enabled = true;
		}
		credits[creditsIndex].gameObject.SetActive(true);
	}
	
	void FillTimer(){
		// With numShorts at 7, for example, seven gaps of 0.025 to 0.35 s follow, then one gap of
		// 0.75 to 2 s and a new count.
		if(numShorts > 0){
			timer = Random.Range(.025f, .35f);
			numShorts--;
		}else{
			numShorts = Random.Range(5, 15);
			timer = Random.Range(.75f, 2f);
		}
	}
}
