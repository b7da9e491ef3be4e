/*
 * Shows ScreenManager's pending and committed full-screen, height and width values on six named
 * TextMesh objects, refreshing them every frame.
 */
using UnityEngine;
using System.Collections;

public class SettingsDebug : MonoBehaviour {
	/// <summary>
	/// Static, so every instance shares the text references set by the latest Start.
	/// </summary>
	static TextMesh tempFullText;
	static TextMesh tempHeightText;
	static TextMesh tempWidthText;
	static TextMesh fullText;
	static TextMesh heightText;
	static TextMesh widthText;
	
	/// <summary>
	/// Each named object must exist with a TextMesh, or Find returns null and setup fails.
	/// </summary>
	void Start () {
		tempFullText = GameObject.Find("temp full screen11").GetComponent<TextMesh>();
		tempHeightText = GameObject.Find("temp Height Text11").GetComponent<TextMesh>();
		tempWidthText = GameObject.Find("temp width text11").GetComponent<TextMesh>();
		fullText = GameObject.Find("fullscreen11").GetComponent<TextMesh>();
		heightText = GameObject.Find("height11").GetComponent<TextMesh>();
		widthText = GameObject.Find("width11").GetComponent<TextMesh>();
	}
	
	static IEnumerator Debug () {
		while ( true ) {
			yield return null;
		}
	}
	
	void Update () {
		tempFullText.text = ScreenManager.tempFullScreen.ToString();
		tempHeightText.text = ScreenManager.tempScreenHeight.ToString();
		tempWidthText.text = ScreenManager.tempScreenWidth.ToString();
		fullText.text = ScreenManager.fullScreen.ToString();
		heightText.text = ScreenManager.screenHeight.ToString();
		widthText.text = ScreenManager.screenWidth.ToString();
	}
}
