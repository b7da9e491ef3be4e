using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Starting a level, skating and steering, speed read-outs, jump, dive and landing, and boost,
// through the main level. The player spawns 5 cm above the floor and settles within 10 frames; mouse sensitivity 6
// turns 6 degrees a frame.
public class SkatingTests {
	[Fact]
	public void StartLevel_PlayerAndMenuAreHandedToRMAndSavedSettingsApplied () {
		Play.Fresh();
		PlayerPrefs.SetInt("Fov", 80);
		PlayerPrefs.SetFloat("MouseSens", 3);
		Engine.LoadScene("LoadMusic");
		Play.Frames(2);
		GameObject player = GameObject.Find("Player");
		Assert.Same(player.GetComponent<PlayerScript>(), RM.P);
		Assert.Same(player.rigidbody, RM.PR);
		Assert.Same(GameObject.Find("menu").GetComponent<MenuScript>(), RM.M);
		Assert.Same(GameObject.Find("Main Camera").camera, RM.C);
		Assert.Same(GameObject.Find("Perfect Camera").camera, RM.CP);
		Assert.Same(GameObject.Find("Camera Holder Pitch").transform, RM.CHOLD);
		Assert.Equal(80, RM.C.fieldOfView);
		Assert.Equal(80, RM.CP.fieldOfView);
		Assert.Equal(3, RM.P.mouseSensitivity);

		Play.Run("tap X", "frames 30");
		Assert.True(Vector3.Distance(player.transform.position, new Vector3(-692.16f, 103.05f, 333)) > 5);
		Assert.Equal(player.transform.position, RM.PP);
	}

	[Fact]
	public void Skate_MouseTurnsAndLeftSkateStrokesPushWithArrowsAndTrail () {
		Play.Start("LoadMusic");
		Play.Run("frames 10", "axis Mouse X 1", "frames 5", "axis Mouse X 0", "frames 1");
		Assert.Equal(112.6f + 30, RM.P.transform.eulerAngles.y, 1);
		Assert.Equal(0, RM.P.GetSpeed(), 2);
		Assert.Empty(RM.P._trail.points);

		// Sideways strokes while Left Skate is held: the yaw swings back and forth, the speed rises.
		Play.Run("hold Left Skate");
		for (int i = 0; i < 8; i++) Play.Run("axis Mouse X 0.5", "frames 5", "axis Mouse X -0.5", "frames 5");
		Assert.True(RM.P.GetSpeed() > 6);
		Assert.True(RM.P.grounded);
		Assert.True(RM.P._trail.points.Count > 3);
		Assert.NotEmpty(RM.P.arrows);
		foreach (Transform arrow in RM.P.perfectTurn) Assert.True(arrow.renderer.enabled);

		Play.Run("axis Mouse X 0", "release Left Skate", "frames 30");
		foreach (Transform arrow in RM.P.perfectTurn) Assert.False(arrow.renderer.enabled);
	}

	[Fact]
	public void SpeedReadouts_DigitsTextAndGateShowTheSpeed () {
		Play.Start("LoadMusic");
		Play.Frames(10);
		for (int i = 0; i < 7; i++) Play.Run("tap X", "frames 1");
		Assert.Equal(140, (int)RM.P.GetSpeed());
		Transform[] digits = GameObject.Find("Speed Digits").GetComponent<UIScript>().numberTransforms;
		Assert.Equal("Digit 1", digits[0].GetComponent<MeshFilter>().sharedMesh.name);
		Assert.Equal("Digit 4", digits[1].GetComponent<MeshFilter>().sharedMesh.name);
		Assert.Equal("Digit 0", digits[2].GetComponent<MeshFilter>().sharedMesh.name);
		Assert.Equal("140", GameObject.Find("Player Speed").guiText.text);
		Assert.Equal("140", GameObject.Find("Speed Gate Speed").GetComponent<TextMesh>().text);
		Assert.Equal("15", GameObject.Find("Speed Gate Goal").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void SpeedGate_PadsBelowTenAndNotAbove () {
		Play.Start("LoadMusic");
		Play.Run("frames 10", "hold Left Skate");
		for (int i = 0; i < 8; i++) Play.Run("axis Mouse X 0.5", "frames 5", "axis Mouse X -0.5", "frames 5");
		Play.Run("axis Mouse X 0", "release Left Skate", "frames 1");
		Assert.True(RM.P.grounded);
		TextMesh gate = GameObject.Find("Speed Gate Speed").GetComponent<TextMesh>();
		Assert.Equal(7, (int)RM.P.GetSpeed());
		Assert.Equal("07", gate.text);
		Play.Run("tap X", "frames 2");
		Assert.Equal(26, (int)RM.P.GetSpeed());
		Assert.Equal("26", gate.text);
	}

	[Fact]
	public void Jump_SpaceJumpsADiveNeedsARelease_LandingPlaysTheCameraAnimation () {
		Play.Start("LoadMusic");
		Play.Frames(40);
		Animation landing = GameObject.Find("Camera Holder").animation;
		Play.Run("hold Space", "frames 10");
		Assert.False(RM.P.grounded);
		float vy = RM.PR.velocity.y;
		Assert.True(vy > 5);
		// Held since the jump: gravity alone, 9.8 m/s2, about 2 m/s in 12 frames.
		Play.Run("frames 12");
		Assert.InRange(vy - RM.PR.velocity.y, 1.5f, 2.5f);
		// Let go once, then Right Skate held dives: 30 m/s2 more.
		vy = RM.PR.velocity.y;
		Play.Run("release Space", "frames 1", "hold Right Skate", "frames 11");
		Assert.True(vy - RM.PR.velocity.y > 5);
		Assert.False(landing.isPlaying);
		Play.Run("release Right Skate");
		for (int i = 0; i < 60 && !RM.P.grounded; i++) Play.Frames(1);
		Assert.True(RM.P.grounded);
		Assert.True(landing.isPlaying);
	}

	// Turns round and boosts off the floor's back edge (48 m behind the spawn); returns once airborne.
	static void RunOffTheBackEdge (bool autoJump) {
		Play.Start("LoadMusic");
		Play.Run("frames 10", "axis Mouse X 1", "frames 30", "axis Mouse X 0");
		RM.P.autoJump = autoJump;
		Play.Run("tap X");
		for (int i = 0; i < 300 && RM.P.grounded; i++) Play.Frames(1);
		Assert.False(RM.P.grounded);
		Assert.True(RM.PT.position.x < -735);
	}

	[Fact]
	public void Jump_AutoJumpsOffAnEdgeAndIsNotQueuedInTheAir () {
		RunOffTheBackEdge(true);
		Play.Frames(2);
		Assert.True(RM.PR.velocity.y > 4);

		// Off the edge without the auto-jump: Space or Right Skate in the air does not jump.
		RunOffTheBackEdge(false);
		Play.Frames(2);
		float vy = RM.PR.velocity.y;
		Assert.True(vy <= 0);
		Play.Run("tap Space", "frames 3", "tap Right Skate", "frames 3");
		Assert.True(RM.PR.velocity.y < vy);
	}

	// The clips the player's own sources start while the commands run.
	static List<string> PlayerSounds (params string[] commands) {
		Play.PlayerHeard.Clear();
		Play.Run(commands);
		return new List<string>(Play.PlayerHeard);
	}

	[Fact]
	public void Boost_XGivesAForwardImpulseAndTheEffect () {
		Play.Start("LoadMusic");
		Play.Frames(10);
		Vignetting vignette = RM.C.GetComponent<Vignetting>();
		CameraMotionBlur blur = RM.C.GetComponent<CameraMotionBlur>();
		List<string> heard = PlayerSounds("tap X", "frames 19");
		Assert.Contains("boost", heard);
		Assert.Equal(20, RM.P.GetSpeed(), 2);
		Assert.Equal(0, Vector3.Distance(RM.PT.forward * 20, RM.PR.velocity), 2);
		// A quarter of the effect's 1.2 s: the view widens by 15 degrees, with the blur and vignette up.
		Assert.Equal(75, RM.C.fieldOfView, 0);
		Assert.Equal(1.5f, blur.velocityScale, 1);
		Assert.Equal(12, vignette.chromaticAberration, 0);
		Assert.Equal(-6, vignette.intensity, 0);

		// It settles back over 3.6 s.
		Play.Frames(240);
		Assert.Equal(60, RM.C.fieldOfView, 1);
		Assert.Equal(0.375f, blur.velocityScale, 2);
		Assert.Equal(0, vignette.chromaticAberration, 1);
		Assert.Equal(0, vignette.intensity, 1);
	}

	[Fact]
	public void Boost_DoesNothingWhilePausedOrRewinding () {
		Play.Start("LoadMusic");
		Play.Frames(10);
		List<string> heard = PlayerSounds("tap Escape", "frames 2");
		Assert.Equal(0, Time.timeScale);
		heard.AddRange(PlayerSounds("tap X", "frames 5", "tap Escape", "frames 30"));
		Assert.Equal(1, Time.timeScale);
		heard.AddRange(PlayerSounds("hold Rewind", "frames 2"));
		Assert.True(RM.P.rewinding);
		// A click goes on from the rewound point.
		heard.AddRange(PlayerSounds("tap X", "frames 5", "release Rewind", "tap Left Skate", "frames 30"));
		Assert.False(RM.P.rewinding);
		Assert.Equal(0, RM.P.GetSpeed(), 2);
		Assert.DoesNotContain("boost", heard);
		Assert.Equal(60, RM.C.fieldOfView);
	}
}
