/*
 * Shows a hand-and-cigarette model while W is held: pressing W lifts it into view with iTween, and
 * releasing W lowers and hides it. The lift ends in ReadyToLower and the lowering ends in
 * Complete, and inProgress blocks a new lift until Complete has run. If W is released before the
 * lift finishes, markForLower records it and the hand comes down timeHeld seconds after the lift
 * ends.
 */
using UnityEngine;

public class CigaretteAnimation : MonoBehaviour {
	
	public float time;
	public float timeHeld;
	public float startX;
	public float startZ;
	public float startZPos;
	public bool inProgress;
	
	public Renderer handRenderer;
	public Renderer cigRenderer;
	public Renderer cubeCounter;
	public Renderer cubeCounterTri;
	public TrailRenderer smokeLine;
	
	private bool readyToLower;
	private bool markForLower;
	private Quaternion startRot;
	
	void Start () {
		// Each lift restarts from this rest rotation.
		startRot = transform.localRotation;
		handRenderer.enabled = false;
		cigRenderer.enabled = false;
		smokeLine.enabled = false;
		cubeCounter.enabled = false;
		cubeCounterTri.enabled = false;
		// Runs the lowering once at start so that Complete clears inProgress.
		LowerHand();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.W) && !inProgress) {
			LiftHand();
			markForLower = false;
		}
		
		if(Input.GetKeyUp(KeyCode.W) && inProgress)
		{
			if(readyToLower)
			{
				LowerHand(); 
			}
			else
			{
				// The release came during the lift, so ReadyToLower will schedule the lowering
				// instead.
				markForLower = true;
			}
		}
	}
	
	private void LiftHand()
	{
		readyToLower = false;
		inProgress = true;
		transform.localRotation = startRot;
		handRenderer.enabled = true;
		cigRenderer.enabled = true;
		smokeLine.enabled = true;
		cubeCounter.enabled = true;
		cubeCounterTri.enabled = true;
		// RotateFrom snaps to startX/startZ and eases back to startRot, so the hand rises out of
		// the lowered pose.
		iTween.RotateFrom(gameObject, iTween.Hash("time", time, "x", startX, "z", startZ, 
			"islocal", true, "easetype", iTween.EaseType.easeOutSine, "oncomplete", "ReadyToLower"));
		iTween.MoveFrom(gameObject, iTween.Hash("time", time, "z", startZPos, 
			"islocal", true));
	}
	
	private void ReadyToLower()
	{
		if(markForLower) 
		{
			Invoke("LowerHand", timeHeld);
		}
		else
		{
			readyToLower = true;
		}
	}
	
	private void LowerHand()
	{
		iTween.RotateTo(gameObject, iTween.Hash("time", time, "x", startX, "z", startZ, 
			"islocal", true, "oncomplete", "Complete", "easetype", iTween.EaseType.easeInSine));
	}
	
	private void Complete()
	{
		inProgress = false;
		handRenderer.enabled = false;
		cigRenderer.enabled = false;
		smokeLine.enabled = false;
		cubeCounter.enabled = false;
		cubeCounterTri.enabled = false;
	}
	
}
