/*
 * Groups the strides and cubes that are direct children of one object. Cubes are initialized with
 * this zone and added to the manager's total. Strides stay hidden until this zone's own count of
 * collected cubes reaches their unlockNumber. PerfectStrideManager calls Initialize before it
 * handles loose objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class PerfectStrideZone : MonoBehaviour {
	
	public int collectedPerfectCubes;
	private PerfectStrideManager perfectStrideManager;
	[HideInInspector]
	public List<GameObject> perfectStrides = new List<GameObject>();
	private List<GameObject> perfectCubes = new List<GameObject>();
	
	public void Initialize(PerfectStrideManager overlord)
	{
		perfectStrideManager = overlord;
		foreach (Transform child in transform) {
			if(child.tag == "Perfect Stride")
			{
				perfectStrides.Add(child.gameObject);
				// Setting this flag keeps the manager from also claiming this stride.
				child.GetComponent<PerfectStrideScript>().initialized = true;
				child.gameObject.SetActive(false);
			}
			else if(child.tag == "Perfect Cube")
			{
				perfectCubes.Add(child.gameObject);
				child.GetComponent<PerfectCube>().Initialize(this, overlord);
				overlord.numberOfPerfectCubes++;
			}
		}
		CheckStrides();
	}
	
	public void CollectedPerfectCube()
	{
		print(transform.name);
		collectedPerfectCubes++;
		CheckStrides();
	}
	
	private void CheckStrides()
	{
		foreach(GameObject stride in perfectStrides)
		{
			PerfectStrideScript pss = stride.GetComponent<PerfectStrideScript>();
			if(pss.unlockNumber <= collectedPerfectCubes && !pss.completed)
			{
				stride.SetActive(true);
			}
		}
	}
}
