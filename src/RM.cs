/*
 * Static registry of shared scene objects, each stored by its Set method. Update, run as a
 * coroutine, refreshes DT and the cached player position PP every frame.
 */
using UnityEngine;
using System.Collections;

public static class RM {
	public static PlayerScript P;
	public static GameObject PO;
	public static Rigidbody PR;
	public static Vector3 PP;
	public static MenuScript M;
	public static Camera C;
	public static Camera CP;
	public static Transform CHOLD;
	public static PerfectStrideCheck PSC;
	public static Sounds S;
	private static TutorialScript TUT;
	
	public static Transform PT = null;
	/// <summary>
	/// Caches the player's script, object and rigidbody; player must not be null.
	/// </summary>
	public static void SetPlayer (Transform player) {
		PT = player;
		P = PT.GetComponent<PlayerScript>();
		PO = PT.gameObject;
		PR = PT.rigidbody;
	}
	
	public static void SetMenu (MenuScript menu) {
		M = menu;
	}
	
	public static void SetPerfectStrideCheck (PerfectStrideCheck perfectStrideCheck) {
		PSC = perfectStrideCheck;
	}
	
	public static void SetSound (Sounds sound) {
		S = sound;
	}
	
	public static void SetCamera (Camera main, Camera perfect, Transform holder) {
		C = main;
		CP = perfect;
		CHOLD = holder;
	}
	
	public static bool DidTutorialPauseGame () {
		// Without a registered tutorial the game is never reported paused.
		if ( TUT == null) return false;
		return TUT.pause;
	}
	
	public static void SetTutorialScript ( TutorialScript tutorialScript ) {
		TUT = tutorialScript;
	}

	public static float DT;
	static float lastRealtimeSinceUpdate;
	public static IEnumerator Update () {
		while ( true ) {
			// Real time between steps, unaffected by Time.timeScale; the first step measures from
			// startup, as lastRealtimeSinceUpdate starts at 0.
			DT = Time.realtimeSinceStartup - lastRealtimeSinceUpdate;
			lastRealtimeSinceUpdate = Time.realtimeSinceStartup;
			
			if ( PT != null ) PP = PT.position;
			yield return null;
		}
	}
}
