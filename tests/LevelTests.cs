using UnityEngine;
using Xunit;

// Perfect cubes, perfect strides, portals, level exits and resets, and location save and spawn, through the
// example's main level and tutorial. A boost (X) runs 20 m/s straight along the way.
public class LevelTests {
	// Starts the main level, turns by turn * 66 degrees after a second, and boosts (on frame 72).
	static void Boosted (string turn) {
		Play.Start("LoadMusic");
		Play.Run("frames 60", "axis Mouse X " + turn, "frames 11", "axis Mouse X 0", "tap X");
	}

	static void FramesUntil (System.Func<bool> done, int most) {
		for (int i = 0; i < most && !done(); i++) Play.Frames(1);
	}

	[Fact]
	public void PerfectCubes_CollectedWhenNearCountedSavedAndRestored () {
		Boosted("0");
		TextMesh counter = GameObject.Find("Cube Counter").GetComponent<TextMesh>();
		PerfectStrideZone zone = GameObject.Find("Cube Zone").GetComponent<PerfectStrideZone>();
		Assert.Equal("000/4", counter.text);
		Play.Frames(80);
		Assert.Equal("003/4", counter.text);
		Assert.Equal(3, zone.collectedPerfectCubes);
		Assert.Null(GameObject.Find("Perfect Cube 3"));
		Assert.Equal(1, PlayerPrefs.GetInt("TriPerfect Cube 3"));
		Assert.Equal(0, PlayerPrefs.GetInt("TriPerfect Cube 4"));

		Engine.LoadScene("LoadMusic");
		Play.Frames(2);
		counter = GameObject.Find("Cube Counter").GetComponent<TextMesh>();
		Assert.Equal("003/4", counter.text);
		Assert.Equal(3, GameObject.Find("Cube Zone").GetComponent<PerfectStrideZone>().collectedPerfectCubes);
		Assert.Null(GameObject.Find("Perfect Cube 1"));
		Assert.NotNull(GameObject.Find("Perfect Cube 4"));
	}

	[Fact]
	public void PerfectCubes_SavedOnesCountOnceOnLoadAndDontSaveOnesComeBack () {
		Play.Fresh();
		PlayerPrefs.SetInt("TriPerfect Cube 1", 1);
		PlayerPrefs.SetInt("TriPerfect Cube 2", 1);
		PlayerPrefs.SetInt("TriPerfect Cube 4", 1);
		Engine.LoadScene("LoadMusic");
		GameObject.Find("Perfect Cube 2").GetComponent<PerfectCube>().dontSave = true;
		Play.Frames(2);
		Assert.Equal("002/4", GameObject.Find("Cube Counter").GetComponent<TextMesh>().text);
		Assert.Equal(2, GameObject.Find("Game").GetComponent<PerfectStrideManager>().collectedPerfectCubes);
		Assert.Equal(1, GameObject.Find("Cube Zone").GetComponent<PerfectStrideZone>().collectedPerfectCubes);
		Assert.NotNull(GameObject.Find("Perfect Cube 2"));
		Assert.Null(GameObject.Find("Perfect Cube 4"));
	}

	[Fact]
	public void PerfectStride_UnlockedByCubesEnteredAtItsStartAndCompletedAtItsEnd () {
		Play.Start("LoadMusic");
		PerfectStrideScript stride = GameObject.Find("Perfect Stride").GetComponent<PerfectStrideScript>();
		Play.Heard.Clear();
		Play.Run("frames 60", "tap X", "frames 60");
		Assert.False(stride.gameObject.activeSelf);
		Play.Frames(20);
		Assert.True(stride.gameObject.activeSelf);
		Play.Frames(55);
		Assert.Same(stride.gameObject, RM.PSC.activePerfectStride);
		float percent = stride.completetionPercent;
		Play.Frames(30);
		Assert.True(stride.completetionPercent < percent);

		FramesUntil(() => stride.completed, 120);
		Assert.True(stride.completed);
		// The look-ahead runs along the player's way, so the stride completes just before its end, not past it.
		Spline path = stride.GetComponent<Spline>();
		Vector3 end = path.splineNodesArray[path.splineNodesArray.Count - 1].Position;
		Assert.True(Vector3.Dot(RM.PR.velocity, end - RM.PP) > 0);
		Assert.False(stride.gameObject.activeSelf);
		Assert.Null(RM.PSC.activePerfectStride);
		Assert.Contains("stride complete", Play.Heard);
		bool shattered = false;
		foreach (ShatterBehavior s in (ShatterBehavior[])Object.FindObjectsOfType(typeof(ShatterBehavior)))
			if (s.transform.position == stride.transform.position) shattered = true;
		Assert.True(shattered);
		// Its ribbon breaks into pieces where it is in view: ahead of the player, near its end.
		Play.Frames(5);
		PulseBehavior[] pieces = (PulseBehavior[])Object.FindObjectsOfType(typeof(PulseBehavior));
		Assert.NotEmpty(pieces);
		foreach (PulseBehavior piece in pieces) Assert.True(Vector3.Distance(piece.transform.position, end) < 4);
	}

	[Fact]
	public void PerfectStride_FailsWhenThePlayerLeavesItsPath () {
		Play.Start("LoadMusic");
		PerfectStrideScript stride = GameObject.Find("Perfect Stride").GetComponent<PerfectStrideScript>();
		Play.Run("frames 60", "tap X", "frames 140");
		Assert.Same(stride.gameObject, RM.PSC.activePerfectStride);
		Play.Heard.Clear();
		Play.Run("hold Left Skate", "axis Mouse X 1", "frames 8", "axis Mouse X 0", "release Left Skate", "frames 40");
		Assert.Null(RM.PSC.activePerfectStride);
		Assert.Equal(1, stride.completetionPercent);
		Assert.False(stride.completed);
		Assert.True(stride.gameObject.activeSelf);
		Assert.Contains("shatter", Play.Heard);
		Assert.DoesNotContain("stride complete", Play.Heard);
		// The HUD's indicator breaks into pieces that go with the camera.
		PulseBehavior[] pieces = (PulseBehavior[])Object.FindObjectsOfType(typeof(PulseBehavior));
		Assert.NotEmpty(pieces);
		Assert.Same(RM.C.transform, pieces[0].transform.parent);
	}

	[Fact]
	public void Portals_SpeedPortalOpensOnlyAboveItsSpeedFadesToWhiteAndLoadsItsLevel () {
		// 12 degrees to the left of the way: straight into the speed portal, 92 m off.
		Boosted("-0.18");
		Teleport portal = GameObject.Find("Speed Portal").GetComponent<Teleport>();
		Play.Frames(2);
		Assert.True(portal.unlocked);
		// Alpha3, PlayerScript's debug stop, drops the speed under the portal's 15 m/s.
		Play.Run("hold Alpha3", "frames 1", "release Alpha3", "frames 1");
		Assert.False(portal.unlocked);
		Play.Run("tap X", "frames 2");
		Assert.True(portal.unlocked);

		FramesUntil(() => Play.Heard.Contains("teleport"), 300);
		Assert.Contains("teleport", Play.Heard);
		Play.Frames(25);
		Assert.Equal("LoadMusic", Application.loadedLevelName);
		Assert.True(RM.C.GetComponent<Vignetting>().intensity > 300);
		Assert.False(RM.C.enabled);
		Play.Frames(10);
		Assert.Equal("Glitch", Application.loadedLevelName);
	}

	[Fact]
	public void Portals_StridePortalLoadsNothingUntilItsStrideIsCompleted () {
		// 6 degrees to the right: past the stride's start, into the stride portal.
		Boosted("0.09");
		Teleport portal = GameObject.Find("Stride Portal").GetComponent<Teleport>();
		FramesUntil(() => Vector3.Distance(RM.PP, portal.transform.position) < 3, 400);
		Assert.True(Vector3.Distance(RM.PP, portal.transform.position) < 3);
		Play.Frames(60);
		Assert.False(portal.unlocked);
		Assert.DoesNotContain("teleport", Play.Heard);
		Assert.Equal("LoadMusic", Application.loadedLevelName);

		// Straight through the stride, then a skating turn to the right at its end.
		Play.Start("LoadMusic");
		PerfectStrideScript stride = GameObject.Find("Perfect Stride").GetComponent<PerfectStrideScript>();
		Play.Run("frames 60", "tap X");
		portal = GameObject.Find("Stride Portal").GetComponent<Teleport>();
		for (int i = 0; i < 300 && !stride.completed; i++) {
			Assert.False(portal.unlocked);
			Play.Frames(1);
		}
		Play.Frames(1);
		Assert.True(portal.unlocked);
		Play.Run("frames 16", "hold Left Skate", "axis Mouse X 1", "frames 2", "axis Mouse X 0", "release Left Skate", "frames 140");
		Assert.Equal("End", Application.loadedLevelName);
	}

	[Fact]
	public void Portals_TutorialExitSavesTheTutorialAsFinished () {
		Play.Start("Tutorial");
		Play.Run("frames 2", "hold Left Skate", "frames 70", "release Left Skate", "tap X", "frames 130");
		Assert.Equal(1, PlayerPrefs.GetInt("Finished Tutorial"));
		Play.Frames(40);
		Assert.Equal("LoadMusic", Application.loadedLevelName);
	}

	[Fact]
	public void LevelExitsAndResets_ExitLoadsTheNextSceneKillPlaneAndBackQuoteReload () {
		// 33 degrees to the left: into the level exit, 72 m off.
		Boosted("-0.5");
		FramesUntil(() => Application.loadedLevelName != "LoadMusic", 400);
		Assert.Equal("Glitch", Application.loadedLevelName);

		// Straight on over the ramp, off the floor's end and down through the water to the kill plane.
		Boosted("0");
		GameObject floor = GameObject.Find("Floor");
		FramesUntil(() => floor == null, 1200);
		Assert.True(floor == null);
		Assert.Equal("LoadMusic", Application.loadedLevelName);

		floor = GameObject.Find("Floor");
		Play.Run("tap X", "frames 30", "tap BackQuote", "frames 2");
		Assert.True(floor == null);
		Assert.Equal("LoadMusic", Application.loadedLevelName);
		Assert.Equal(0, RM.P.GetSpeed(), 1);
	}

	[Fact]
	public void ClearPrefsKey_PKeepsOnlyTheSettingsAndMRespawns () {
		Boosted("0");
		PlayerPrefs.SetFloat("MouseSens", 3.5f);
		PlayerPrefs.SetInt("Fov", 75);
		Transform zone = GameObject.Find("Spawn Start").transform;
		Play.Run("frames 80", "hold Rewind", "frames 10", "release Rewind", "frames 2");
		Assert.True(RM.P.rewinding);
		Play.Run("tap M", "frames 1");
		Assert.False(RM.P.rewinding);
		Assert.Equal(0, Vector3.Distance(zone.position, RM.PT.position), 1);
		Play.Run("tap X", "frames 10");
		Assert.Equal(20, RM.P.GetSpeed(), 0);

		Assert.True(PlayerPrefs.HasKey("TriPerfect Cube 1"));
		GameObject floor = GameObject.Find("Floor");
		Play.Run("tap P");
		Assert.True(floor == null);
		Assert.False(PlayerPrefs.HasKey("TriPerfect Cube 1"));
		Assert.False(PlayerPrefs.HasKey("SpawnPosition"));
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("MouseSens"));
		Assert.Equal(75, PlayerPrefs.GetInt("Fov"));
		Assert.Equal(1280, PlayerPrefs.GetInt("Screen Width"));
	}

	[Fact]
	public void LocationSave_SavesTheNearestZoneEvery8SecondsAndSpawnsThereNextLoad () {
		Boosted("0");
		Play.Frames(380);
		Assert.Equal("Spawn Start", PlayerPrefs.GetString("SpawnPosition"));
		Play.Frames(40);
		Assert.Equal("Spawn Portals", PlayerPrefs.GetString("SpawnPosition"));

		Engine.LoadScene("LoadMusic");
		Play.Frames(2);
		Transform zone = GameObject.Find("Spawn Portals").transform;
		Assert.Equal(0, Vector3.Distance(zone.position, RM.PT.position), 1);
		Assert.Equal(112.6f, RM.PT.eulerAngles.y, 1);
		Assert.False(zone.renderer.enabled);

		// A saved name that no zone here has (another level's, or a renamed zone) spawns at the start zone.
		PlayerPrefs.SetString("SpawnPosition", "Old Zone");
		Engine.LoadScene("LoadMusic");
		Play.Frames(2);
		Assert.Equal(0, Vector3.Distance(GameObject.Find("Spawn Start").transform.position, RM.PT.position), 1);
	}

	[Fact]
	public void Spawner_PlacesThePlayerAndGivesTheStartBoostOnce () {
		Play.Start("Tutorial");
		SpawnerScript spawner = GameObject.Find("Spawner").GetComponent<SpawnerScript>();
		// The tutorial's spawner has a start boost; it is given a heading here.
		spawner.transform.rotation = Quaternion.Euler(0, 90, 0);
		Play.Frames(3);
		Assert.Equal(0, Vector3.Distance(new Vector3(0, 1, 0), RM.PT.position), 2);
		Assert.Equal(90, RM.PT.eulerAngles.y, 1);
		Assert.False(spawner.renderer.enabled);
		Assert.True(spawner.camera == null);
		// The impulse lands with the first physics step, once the tutorial's pause ends, and only once.
		Play.Run("hold Left Skate", "frames 70", "release Left Skate", "frames 30");
		Assert.Equal(spawner.boostStart, RM.P.GetSpeed(), 1);
		Assert.True(RM.PT.position.x > 5);
	}
}
