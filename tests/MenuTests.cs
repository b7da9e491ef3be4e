/*
 * Drives the pause menu and display settings with scripted input. Each test starts a scene through
 * Play, taps keys, clicks buttons, types text and advances frames, then reads global engine state
 * such as Time.timeScale, Screen, QualitySettings and PlayerPrefs. Display choices go into
 * ScreenManager's temp values and reach the screen and the saved prefs only when Apply is clicked.
 * All tests share one engine world, so each one begins by resetting it through Play.
 */
using UnityEngine;
using Xunit;

// Pause menu and display settings, clicked through the menu camera.
public class MenuTests {
	/// <summary>
	/// Waits two frames before Escape and one after it, so the menu is open when the caller's
	/// clicks run.
	/// </summary>
	static void OpenMenu () {
		Play.Start("LoadMusic");
		Play.Run("frames 2", "tap Escape", "frames 1");
	}

	[Fact]
	public void PauseMenu_EscapePausesAndFreesTheCursorResumeAndQuitButtons () {
		Play.Start("LoadMusic");
		Play.Frames(2);
		Assert.True(Screen.lockCursor);
		// Escape stops time and unlocks the cursor. A second Escape restores time and the lock.
		Play.Run("tap Escape", "frames 1");
		Assert.True(RM.M.activated);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Screen.lockCursor);
		Play.Run("tap Escape", "frames 1");
		Assert.False(RM.M.activated);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Screen.lockCursor);

		// The menu is reopened before each button, because Resume closes it and Turbo Quit loads
		// another scene.
		Play.Run("tap Escape", "frames 1", "click Resume");
		Assert.False(RM.M.activated);
		Assert.Equal(1, Time.timeScale);
		Play.Run("tap Escape", "frames 1", "click Turbo Quit");
		Assert.Equal("TurboQuit", Application.loadedLevelName);

		// TurboQuit is now loaded, so OpenMenu restarts LoadMusic in a fresh world before Quit is
		// clicked.
		OpenMenu();
		Play.Run("click Quit");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void PauseMenu_EscapeDoesNothingInTheGlitchScene () {
		Play.Start("Glitch");
		// The Glitch scene gets a menu from Resources. Escape must leave that menu closed and time
		// running.
		Object.Instantiate(Resources.Load("Menu"));
		Play.Run("frames 1", "tap Escape", "frames 1");
		Assert.False(GameObject.Find("menu").GetComponent<MenuScript>().activated);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void DisplaySettings_PickedInTheMenuPulseApplyThenApplyCommitsAndSaves () {
		OpenMenu();
		Renderer apply = GameObject.Find("Apply").renderer;
		Play.Run("click Ratio 16:10", "click Bar0.09", "click FOV", "type 90\\n", "frames 1", "click Full Screen", "click VSync",
			"click Anti-Aliasing", "click AA 8x", "click Mouse Sens +");
		// Before Apply the choices sit only in the temp values, so the width is still 1280.
		Assert.Equal(1280, ScreenManager.screenWidth);
		Assert.Equal(1280, Screen.width);
		Play.Run("click Apply");
		// Apply commits everything at once. Here the 16:10 choice with the 0.09 bar gives
		// 1440×900.
		Assert.Equal(1440, ScreenManager.screenWidth);
		Assert.Equal(1440, Screen.width);
		Assert.Equal(900, Screen.height);
		Assert.True(Screen.fullScreen);
		Assert.Equal(1, QualitySettings.vSyncCount);
		Assert.Equal(8, QualitySettings.antiAliasing);
		Assert.Equal(90, RM.C.fieldOfView);
		// One + click is a single 0.5 step up.
		Assert.Equal(6.5f, RM.P.mouseSensitivity);
		Assert.Equal(900, PlayerPrefs.GetInt("Screen Height"));
		Assert.Equal(90, PlayerPrefs.GetInt("Fov"));
		// Once applied, the button rests grey. A new change (Sens -) makes it pulse again.
		Assert.False(Pulses(apply));
		Play.Run("click Mouse Sens -");
		Assert.True(Pulses(apply));
	}

	// Whether the apply button's colour leaves grey within one pulse.
	static bool Pulses (Renderer apply) {
		// A pulse is taken as 63 frames, so a colour other than grey within that span counts as
		// pulsing.
		for (int i = 0; i < 63; i++) {
			Play.Frames(1);
			if (apply.material.color != Color.grey) return true;
		}
		return false;
	}

	[Fact]
	public void DisplaySettings_EntriesAreKeptInRangeAndAnUnlistedSizeOpensTheCustomBar () {
		OpenMenu();
		Play.Run("click FOV", "type \\n", "frames 1");
		// An empty entry comes out as 1 and 250 comes out as 179, which keeps the FOV within 1 to
		// 179.
		Assert.Equal(1, ScreenManager.tempFov);
		Play.Run("click FOV", "type 250\\n", "frames 1");
		Assert.Equal(179, ScreenManager.tempFov);
		// Five + clicks stop at 8, with the last segment lit. Nine - clicks stop at 4, with
		// segment 0 off.
		for (int i = 0; i < 5; i++) Play.Run("click Mouse Sens +");
		Assert.Equal(8, ScreenManager.tempMouseSens);
		Assert.Equal("On", GameObject.Find("Sens Segment 9").renderer.sharedMaterial.name);
		for (int i = 0; i < 9; i++) Play.Run("click Mouse Sens -");
		Assert.Equal(4, ScreenManager.tempMouseSens);
		Assert.Equal("Off", GameObject.Find("Sens Segment 0").renderer.sharedMaterial.name);

		// A typed height of 50 comes out as 100, so the window is 1000×100.
		Play.Run("click Custom", "click button_widthSet", "type 1000\\n", "frames 1", "click button_heightSet", "type 50\\n", "frames 1", "click Apply");
		Assert.Equal(1000, Screen.width);
		Assert.Equal(100, Screen.height);
		// MenuScript hands each close and open to the menu's items: a size the display does not list opens the custom bar.
		Transform custom = GameObject.Find("Custom").transform;
		// Choosing a listed ratio closes the custom bar. Reopening the menu at the unlisted
		// 1000×100 size opens it again.
		Play.Run("click Ratio 16:9");
		Assert.Null(custom.Find("Resolution Bar(Clone)"));
		Play.Run("tap Escape", "frames 1", "tap Escape", "frames 1");
		Assert.NotNull(custom.Find("Resolution Bar(Clone)"));

		// So does a custom button that its parent activates and opens in one frame, before its Start could run.
		custom.GetComponent<Menu_CustomButton>().Closed();
		Play.Frames(1);
		custom.gameObject.SetActive(false);
		GameObject late = (GameObject)Object.Instantiate(custom.gameObject);
		custom.gameObject.SetActive(true);
		Menu_DropMenu drop = new GameObject("Drop").AddComponent<Menu_DropMenu>();
		drop.menuItems = new Transform[] { late.transform };
		drop.Clicked();
		Assert.NotNull(late.transform.Find("Resolution Bar(Clone)"));
	}

	[Fact]
	public void MenuItems_CascadeOpenFromTheItemThatOpenedThem () {
		// The example's menu has no Menu_Generic (time stops as the pause menu opens); on the title screen time runs.
		Play.Start("TitleScreen");
		// The caller sits at the origin.
		GameObject caller = new GameObject("Caller");
		Menu_Generic group = new GameObject("Group").AddComponent<Menu_Generic>();
		group.transform.position = new Vector3(2, 0, 0);
		Menu_Generic item = new GameObject("Item").AddComponent<Menu_Generic>();
		item.transform.position = new Vector3(4, 0, 0);
		item.gameObject.SetActive(false);
		group.menuItems = new Transform[] { item.transform };
		Play.Frames(1);
		// TransitionIn starts the group at the caller's x (0). The group slides to its own x (2)
		// within 14 frames.
		group.TransitionIn(caller.transform);
		Assert.Equal(0, group.transform.position.x, 3);
		Play.Frames(6);
		// The item is not activated until the group has arrived, and it then records the group as
		// its caller.
		Assert.False(item.gameObject.activeSelf);
		Play.Frames(8);
		Assert.Equal(2, group.transform.position.x, 3);
		Assert.True(item.gameObject.activeSelf);
		Assert.Same(group.transform, item.transformThatCalledThisOne);
	}
}
