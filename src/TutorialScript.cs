/*
 * Drives the tutorial's instruction slides and its opening pause. Start registers with RM, shows
 * only the current slide, then either runs Pause, which freezes time until Left Skate is held long
 * enough, or removes the timer and backdrop at once. Update flickers the active slide, swaps in
 * rewindInstructions while RM.P.rewinding is set, and shows or hides slide 3 by speed.
 * SafeTimeSwitch, TimeSwitch and Switch advance the slide after a delay.
 */
using UnityEngine;
using System.Collections;

public class TutorialScript : MonoBehaviour
{
	//slides
	public int slide;
	public bool showSlide = true;
	public bool pauseAtBegining=true;
	public Transform[] slides = null;
	public Transform[] killAfterPause = null;
	public Transform rewindInstructions;
	/// <summary>
	/// Set while a TimeSwitch coroutine waits, so SafeTimeSwitch starts at most one at a time.
	/// </summary>
	bool coLock;
	
	//ui
	public Transform uiHolder;
	public Transform mouseUp;
	public Transform mouseDown;
	public Transform arrowLeft;
	public Transform arrowRight;
	public Camera tutCamera;

	public Transform portal;
	public AudioClip successSound;

	public bool pause;
	/// <summary>
	/// Hold meter: grows by RM.DT while Left Skate is held, shrinks otherwise but never below 0;
	/// above 1 it ends the pause.
	/// </summary>
	float breakPause;

	/// <summary>
	/// Count of timer children shown; kept in step with floor(breakPause times child count).
	/// </summary>
	int timerIndex = 0;

	bool mouseLeft;
	bool mouseRight;
	// Use this for initialization
	void Start ()
	{	
		
		RM.SetTutorialScript(this);
		int i=0;
		foreach(Transform slideTransform in slides)
		{
			if(i != slide || !showSlide)
			{
				TurnOff(slideTransform);
			}
			else
			{
				TurnOn(slideTransform);
			}
			i++;
		}
		iTween.MoveAdd(arrowLeft.gameObject, iTween.Hash("x", 0.75f, "time", 2, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveAdd(arrowRight.gameObject, iTween.Hash("x", 0.75f, "time", 2, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.easeInOutSine));

		if(pauseAtBegining)
		{
			StartCoroutine(Pause());
		}
		else
		{
			pause = false;
			Destroy(RM.P.timer.gameObject);
			KillBackdrop();
		}
	}

	IEnumerator Pause()
	{
		print(Time.realtimeSinceStartup);
		Time.timeScale = 0;
		while(pause)
		{
			if(Input.GetButton("Left Skate"))
			{
				breakPause+=RM.DT;
			}
			else
			{
				breakPause = (breakPause - RM.DT) < 0 ? 0 : (breakPause - RM.DT);
			}

			if(breakPause > 1)
			{
				pause = false;
			}

			// Example: with 5 timer children and breakPause 0.45, floor(2.25) is 2, so children 0
			// and 1 show; each step up reveals and punches one child and raises the pitch by 0.5,
			// each step down hides one.
			if(Mathf.FloorToInt(breakPause*RM.P.timer.childCount) > timerIndex)
			{
				RM.P.timer.GetChild(timerIndex++).renderer.enabled = true;
				iTween.PunchScale(RM.P.timer.GetChild(timerIndex-1).gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.3f);
				audio.pitch = 1+(timerIndex/2.0f);
				audio.Play();
			}
			else if(Mathf.FloorToInt(breakPause*RM.P.timer.childCount) < timerIndex)
			{
				RM.P.timer.GetChild(--timerIndex).renderer.enabled = false;
			}

			foreach(Transform child in RM.P.perfectTurn)
			{
				Material mat = child.renderer.material;
				// Alpha is forced to 0, so the alpha check that follows hides these renderers.
				mat.color = new Color(child.renderer.material.color.r, child.renderer.material.color.g, child.renderer.material.color.b, 0);
				if(child.renderer.material.color.a <= 0.03f)
				{
					child.renderer.enabled = false;
				}
				else
				{
					child.renderer.enabled = true;
				}
			}

			foreach(Transform arrow in RM.P.arrows)
			{
				arrow.renderer.material.color = new Color(arrow.renderer.material.color.r, arrow.renderer.material.color.g, arrow.renderer.material.color.b, 0);
				if(arrow.renderer.material.color.a <= 0.03f)
				{
					arrow.renderer.enabled = false;
				}
				else
				{
					arrow.renderer.enabled = true;
				}
			}
			yield return null;
		}

		Time.timeScale = 1;
		// The 0.3 second delay matches the punch and backdrop fade times.
		Destroy(RM.P.timer.gameObject, 0.3f);
		iTween.FadeTo(GameObject.Find("Text Backdrop"), iTween.Hash("alpha", 0f, "time", 0.3f, "oncomplete", "KillBackdrop", "oncompletetarget", gameObject));
		foreach(Transform kill in killAfterPause)
		{
			Destroy(kill.gameObject);
		}
		audio.clip = successSound;
		audio.pitch = 1;
		audio.Play();
	}

	public void KillBackdrop()
	{
		Destroy(GameObject.Find("Text Backdrop"));
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(slide)
		{
			case 3:
			// Slide 3 reappears when speed drops under 5 while time runs and hides above 30;
			// between those it keeps its state.
			if(RM.P.GetVelocity2D().magnitude < 5 && Time.timeScale > 0)
			{
				showSlide = true;
			}
			else if(RM.P.GetVelocity2D().magnitude > 30)
			{
				showSlide = false;
			}
			break;
		}
		if(RM.P.rewinding || slides[slide] != null)
		{
			foreach(Transform child in RM.P.rewinding ? rewindInstructions : slides[slide])
			{
				if(child != null && child.GetComponent<MeshRenderer>() != null)
				{
					MeshRenderer r = child.GetComponent<MeshRenderer>();
					Material mat = r.material;
					// Random tints of 0.6 to 1 for red and green and 0.4 to 1 for blue, re-rolled
					// every frame.
					mat.SetColor("_Color", new Color(Random.Range(0.6f, 1), Random.Range(0.6f, 1), Random.Range(0.4f, 1)));
				}
			}

			
		}
		if(RM.P.rewinding)
		{
			if(slide < slides.Length)
			{
				TurnOff(slides[slide]);
			}
			TurnOn(rewindInstructions);
			// Clearing showSlide here keeps slide 3 hidden after the rewind until speed falls
			// below 5 again.
			if(slide == 3)
			{
				showSlide = false;
			}
		}
		else
		{
			if(slide < slides.Length && showSlide && slides[slide] != null)
			{
				TurnOn(slides[slide]);
			}
			TurnOff(rewindInstructions);
		}
	}
	
	/// <summary>
	/// Mirrors uiHolder on x for Right Skate and shows the matching arrow plus the pressed mouse
	/// graphic; with neither held, the raised graphic shows. Left Skate wins if both are held.
	/// </summary>
	void DrawMouseUI()
	{
		if(Input.GetButton("Left Skate"))
		{
			uiHolder.localScale = new Vector3(1,1,1);
			mouseLeft = true;
			mouseRight = false;
		}
		else if(Input.GetButton("Right Skate"))
		{
			Vector3 temp = uiHolder.localScale;
			temp.x = -1;
			uiHolder.localScale = temp;
			mouseRight = true;
			mouseLeft=false;
		}
		else
		{
			mouseLeft = mouseRight = false;
		}
		arrowLeft.renderer.enabled = mouseLeft;
		arrowRight.renderer.enabled = mouseRight;
		mouseUp.renderer.enabled = (!mouseLeft && !mouseRight);
		mouseDown.renderer.enabled = (mouseLeft || mouseRight);
	}
	
	void SafeTimeSwitch(float time){
		if(!coLock){
			StartCoroutine(TimeSwitch(time));
		}
	}
	
	IEnumerator TimeSwitch(float time){
		coLock = true;
		yield return new WaitForSeconds(time);
		coLock = false;
		Switch();
	}
	
	void Switch(){
		TurnOff(slides[slide]);
		slide++;
	}

	void TurnOn(Transform turnOn)
	{
		turnOn.gameObject.SetActive(true);
		foreach(Transform child in turnOn)
		{
			TurnOn(child);
		}
	}

	void TurnOff(Transform turnOff)
	{
		foreach(Transform child in turnOff)
		{
			TurnOff(child);
		}
		turnOff.gameObject.SetActive(false);
	}
}
