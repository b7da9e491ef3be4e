/*
 * Sets ScreenManager's temp values by hand, commits them with ChangeResolution, then checks the
 * live settings and PlayerPrefs. It then clears the width and reloads, to show that LoadResolution
 * reads the saved file.
 */
using UnityEngine;
using Xunit;

public class SettingsTests {
	[Fact]
	public void DisplaySettings_ApplyCommitsSavesAndReadsBack () {
		Play.Fresh();
		// Loading first fills any temp value not set below from the fresh prefs.
		ScreenManager.LoadResolution();
		ScreenManager.tempScreenWidth = 1600;
		ScreenManager.tempScreenHeight = 900;
		ScreenManager.tempFullScreen = true;
		ScreenManager.tempVsync = 1;
		ScreenManager.tempAntiA = 4;
		ScreenManager.tempMouseSens = 3.5f;
		ScreenManager.tempFov = 75;
		ScreenManager.ChangeResolution();

		Assert.Equal(1600, ScreenManager.screenWidth);
		Assert.Equal(75, ScreenManager.fov);
		Assert.Equal(1600, Screen.width);
		Assert.Equal(900, Screen.height);
		Assert.Equal(1, QualitySettings.vSyncCount);
		Assert.Equal(4, QualitySettings.antiAliasing);
		Assert.Equal(900, PlayerPrefs.GetInt("Screen Height"));
		Assert.Equal(1, PlayerPrefs.GetInt("Full Screen"));
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("MouseSens"));

		// A new run reads the file back.
		PlayerPrefs.path = Play.PrefsFile;
		// Zeroed, so the 1600 read afterward must come from the file.
		ScreenManager.screenWidth = 0;
		ScreenManager.LoadResolution();
		Assert.Equal(1600, ScreenManager.screenWidth);
		Assert.Equal(900, ScreenManager.screenHeight);
		Assert.True(ScreenManager.fullScreen);
		Assert.Equal(1, ScreenManager.vsync);
		Assert.Equal(4, ScreenManager.antiA);
		Assert.Equal(3.5f, ScreenManager.mouseSens);
		Assert.Equal(75, ScreenManager.fov);
	}
}
