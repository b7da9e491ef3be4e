/*
 * Builds the registry of perfect strides and cubes at start, keeps the "Cube Counter" text in step
 * with collected cubes, and unlocks strides whose unlockNumber has been reached. Zones initialize
 * their own child cubes and strides first. The loose ones that remain are then initialized here
 * with no zone, and the initialized flags stop any object from being counted twice. Cubes call
 * CollectedPerfectCube, which raises the global count, refreshes the text and rechecks strides;
 * Update also rechecks them every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class PerfectStrideManager : MonoBehaviour {
	
	public int collectedPerfectCubes;
	/// <summary>
	/// Holds only strides that no zone claimed; strides inside a zone unlock by that zone's own
	/// count.
	/// </summary>
	[HideInInspector]
	public List<GameObject> perfectStrides = new List<GameObject>();
	/// <summary>
	/// Holds every tagged stride, zoned or not; PerfectStrideCheck scans this list.
	/// </summary>
	[HideInInspector]
	public List<GameObject> allPerfectStrides = new List<GameObject>();
	[HideInInspector]
	public int numberOfPerfectCubes;
	private PerfectStrideZone[] perfectStrideZones;
	private TextMesh perfectCubeCounter;
	public Texture lockedTexture;
	public float cullDistance = 100f;
	public float pickUpDistance = 2.1f;
	
	
	void Start () {
		// Squared once so they can be compared with squared magnitudes, e.g. 100 becomes 10000 and
		// 2.1 becomes 4.41.
		cullDistance *= cullDistance;
		pickUpDistance *= pickUpDistance;
		// Looked up before any cube initializes, because an already-collected cube calls
		// CollectedPerfectCube during Initialize.
		perfectCubeCounter = GameObject.Find("Cube Counter").GetComponent<TextMesh>();
		perfectCubeCounter.renderer.material.SetColor("_Color", Color.black);
		
		GameObject[] newPerfectStrides = GameObject.FindGameObjectsWithTag("Perfect Stride");
		
		foreach(GameObject ps in newPerfectStrides) allPerfectStrides.Add(ps);
		
		perfectStrideZones = FindObjectsOfType(typeof(PerfectStrideZone)) as PerfectStrideZone[];
		
		foreach(PerfectStrideZone psz in perfectStrideZones)
			psz.Initialize(this);
		
		
		GameObject[] allPerfectCubes = GameObject.FindGameObjectsWithTag("Perfect Cube");
		
		foreach(GameObject pc in allPerfectCubes)
		{
			if(!pc.GetComponent<PerfectCube>().intialized)
			{
				pc.GetComponent<PerfectCube>().Initialize(null, this);
				numberOfPerfectCubes++;
			}
		}
		
		GameObject[] allPerfectStrideZones = GameObject.FindGameObjectsWithTag("Perfect Stride");
		
		foreach(GameObject ps in allPerfectStrideZones)
		{
			if(!ps.GetComponent<PerfectStrideScript>().initialized)
			{
				perfectStrides.Add(ps);
				ps.GetComponent<PerfectStrideScript>().initialized = true;
				ps.SetActive(false);
			}
		}
		
		string decoratedNumber = collectedPerfectCubes.ToString();
		// Pads the count to three digits, so 7 shows "007", 42 shows "042" and 150 stays "150";
		// the total is appended after a slash.
		if(collectedPerfectCubes < 10)
			decoratedNumber = "00" + collectedPerfectCubes.ToString();
		else if(collectedPerfectCubes < 100)
			decoratedNumber = "0" + collectedPerfectCubes.ToString();
		perfectCubeCounter.text =  decoratedNumber + "/" + numberOfPerfectCubes.ToString();
		
		CheckStrides();
	}
	
	public void CollectedPerfectCube()
	{
		collectedPerfectCubes++;
		string decoratedNumber = collectedPerfectCubes.ToString();
		if(collectedPerfectCubes < 10)
			decoratedNumber = "00" + collectedPerfectCubes.ToString();
		else if(collectedPerfectCubes < 100)
			decoratedNumber = "0" + collectedPerfectCubes.ToString();
		perfectCubeCounter.text =  decoratedNumber + "/" + numberOfPerfectCubes.ToString();
		CheckStrides();
	}
	
	void Update()
	{
		CheckStrides();
	}
	
	private void CheckStrides()
	{
		foreach(GameObject stride in perfectStrides)
		{
			PerfectStrideScript pss = stride.GetComponent<PerfectStrideScript>();
			// Strides are only switched on here, never off; the completed flag keeps a finished
			// stride from coming back.
			if(pss.unlockNumber <= collectedPerfectCubes && !pss.completed)
			{
				stride.SetActive(true);
			}
		}
	}
}
