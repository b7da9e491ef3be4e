/*
 * Drives whole scenes frame by frame through Play's scripted input and checks scene names,
 * component state, PlayerPrefs and Time.timeScale between steps. Every test begins with
 * Play.Start, and some reload a scene with Engine.LoadScene to check what a load keeps or skips.
 * Many asserts depend on frame counts, so the frames given between inputs decide which phase each
 * check sees.
 */
using UnityEngine;
using Xunit;

// Tutorial, intro flow, title screen and ending, through the example's scenes.
public class FlowTests {
	[Fact]
	public void IntroFlow_BedroomTriggersLeadToTheTitleAndAreSavedOnce () {
		Play.Start("Intro");
		Play.Frames(2);
		Assert.Equal("Bedroom", Application.loadedLevelName);
		DitherPost dither = GameObject.Find("Main Camera").GetComponent<DitherPost>();
		Assert.False(dither.enabled);
		// The asserts expect each "walk 0 3" to reach the next bedroom trigger in turn. The first
		// enables the dither, the second (given 60 frames) lowers the camera's pitch limit from
		// its default 90, and the third reaches the title screen and stores the intro flag.
		Play.Run("walk 0 3");
		Assert.True(dither.enabled);
		Play.Run("walk 0 3", "frames 60");
		Assert.True(GameObject.Find("Main Camera").GetComponent<vp_FPCamera>().RotationPitchLimit.x < 90);
		Play.Run("walk 0 3");
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Finished Intro"));

		// The next start skips the bedroom.
		Engine.LoadScene("Intro");
		Play.Frames(1);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
	}

	[Fact]
	public void TitleScreen_ReturnStartsTheTutorialAfterTheFade () {
		Play.Start("TitleScreen");
		// Thirty frames after Return the fade is still running, so the scene is unchanged but the
		// tween stub's camera-fade object exists. Twenty more frames let the load go through.
		Play.Run("frames 2", "tap Return", "frames 30");
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("iTween Camera Fade"));
		Play.Frames(20);
		Assert.Equal("Tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void TitleScreen_SkipsOnlyOnceTheTutorialWasFinished () {
		Play.Start("TitleScreen");
		// Before the tutorial is saved as finished, Z and the right click load nothing and the
		// skip text stays hidden. After the pref is set, the right click leads to LoadMusic and Z
		// to Bedroom.
		Play.Run("frames 2", "tap Z", "tap mouse1", "frames 60");
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		Assert.False(GameObject.Find("Start").GetComponent<KeyToNextScene>().tutSkipText.activeSelf);

		PlayerPrefs.SetInt("Finished Tutorial", 1);
		Engine.LoadScene("TitleScreen");
		Play.Run("frames 2", "tap mouse1", "frames 60");
		Assert.Equal("LoadMusic", Application.loadedLevelName);
		Engine.LoadScene("TitleScreen");
		Play.Run("frames 2", "tap Z", "frames 60");
		Assert.Equal("Bedroom", Application.loadedLevelName);
	}

	[Fact]
	public void TitleScreen_ShakesWithTheMouseAndSlidesTheCreditsWithSpace () {
		Play.Start("TitleScreen");
		Transform cam = GameObject.Find("Title Camera").transform;
		Transform credits = GameObject.Find("Credits").transform;
		Play.Run("mouse 1280 720", "frames 60");
		float yaw = cam.localEulerAngles.y;
		Play.Run("mouse 0 0", "frames 60");
		// DeltaAngle keeps the 360-degree wrap out of the check: yaws of 358 and 3 differ by 5,
		// not 355.
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(yaw, cam.localEulerAngles.y)) > 5);

		Play.Run("hold Space", "frames 60");
		// Precision 2 compares after rounding to two decimals. Holding Space slides the credits to
		// x = -4, and releasing it brings them back to -12.
		Assert.Equal(-4, credits.position.x, 2);
		Play.Run("release Space", "frames 60");
		Assert.Equal(-12, credits.position.x, 2);
	}

	[Fact]
	public void Tutorial_PausedUntilLeftSkateIsHeldAboutASecond () {
		Play.Start("Tutorial");
		Play.Frames(10);
		Assert.Equal(0, Time.timeScale);
		Assert.True(RM.DidTutorialPauseGame());
		// Seventy frames of holding Left Skate are enough to end the pause. Thirty more frames let
		// the backdrop and hold text go away.
		Play.Run("hold Left Skate", "frames 70");
		Assert.Equal(1, Time.timeScale);
		Assert.False(RM.DidTutorialPauseGame());
		Play.Frames(30);
		Assert.Null(GameObject.Find("Text Backdrop"));
		Assert.Null(GameObject.Find("Hold Text"));
	}

	[Fact]
	public void Tutorial_TimerCountsDownAgainWhenLeftSkateIsLetGoEarly () {
		Play.Start("Tutorial");
		Play.Run("frames 2", "hold Left Skate", "frames 40");
		int lit = LitTimerDots();
		Assert.True(lit >= 2);
		// Releasing early lowers the lit count while the game stays paused.
		Play.Run("release Left Skate", "frames 40");
		Assert.True(LitTimerDots() < lit);
		Assert.Equal(0, Time.timeScale);
	}

	static int LitTimerDots () {
		int lit = 0;
		// Counts the timer's child dots whose renderer is enabled.
		foreach (Transform dot in RM.P.timer) if (dot.renderer.enabled) lit++;
		return lit;
	}

	[Fact]
	public void Tutorial_CoursesAreSizedBySpeed () {
		Play.Start("Tutorial");
		// The pause is first ended so the course is sized at the starting speed, where its x scale
		// is 25. Two X boosts make it larger.
		Play.Run("frames 2", "hold Left Skate", "frames 70", "release Left Skate", "frames 30");
		Transform course = GameObject.Find("Course One").transform;
		Assert.Equal(25, course.localScale.x, 1);
		Play.Run("tap X", "frames 5", "tap X", "frames 60");
		Assert.True(course.localScale.x > 25);
	}

	[Fact]
	public void Ending_GlitchesThenCreditsThenTheEndScreen () {
		Play.Start("Glitch");
		Play.Frames(200);
		Assert.Equal("Glitch", Application.loadedLevelName);
		int frames = 200;
		// Polls in steps of 10 frames with a 3000-frame cap, so a scene that never changes fails
		// the next assert instead of hanging. The frame count then holds the switch time rounded
		// up to 10.
		while (Application.loadedLevelName == "Glitch" && frames < 3000) { Play.Frames(10); frames += 10; }
		Assert.Equal("End", Application.loadedLevelName);
		// The credits take 2 s each and the last 5 s, after the glitches.
		Assert.True(frames > 700);
	}

	[Fact]
	public void Ending_RightClickOpensTheUrlEscapeQuitsReturnGoesOn () {
		Play.Start("End");
		string opened = null;
		System.Action<string> seen = url => opened = url;
		Application.urlOpened += seen;
		Play.Run("frames 2", "tap mouse1", "frames 1");
		// The handler is removed at once, so later steps don't overwrite the captured address.
		Application.urlOpened -= seen;
		Assert.Equal("http://example.com/", opened);

		Play.Run("tap Escape", "frames 1");
		Assert.True(Engine.quitRequested);

		// A fresh End scene, because Escape has already asked to quit. Return goes to TurboQuit,
		// which must ask to quit only between 300 and 400 frames later.
		Play.Start("End");
		Play.Run("frames 2", "tap Return", "frames 1");
		Assert.Equal("TurboQuit", Application.loadedLevelName);
		Play.Frames(300);
		Assert.False(Engine.quitRequested);
		Play.Frames(100);
		Assert.True(Engine.quitRequested);
	}
}
