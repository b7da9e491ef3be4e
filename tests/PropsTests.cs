/*
 * Checks the level's props and helper scripts. Each test starts LoadMusic or Glitch through Play,
 * drives keys and frames, then reads transforms, renderers, materials and text meshes looked up by
 * name. Several tests boost with X and wait, so the skater reaches trigger volumes or a point
 * beside the spline. Small helpers measure horizontal distance and the distance from a point to
 * the spline's closest point. The timings assume 60 frames a second; for example, 120 frames is
 * about 2 s.
 */
using UnityEngine;
using Xunit;

// Capture camera, cigarette hand, spline followers, and props and trigger volumes.
public class PropsTests {
	static Transform Find (string name) { return GameObject.Find(name).transform; }

	[Fact]
	public void CaptureCamera_BackslashSwitchesToTheFreeCameraAndItsKeysDriveIt () {
		Play.Start("LoadMusic");
		Play.Frames(2);
		Transform rig = Find("Capture Rig"), cam = Find("Capture Camera");
		Renderer info = Find("Capture Info").renderer;
		Vector3 start = rig.position;
		// Backslash swaps the main camera for the capture camera and shows the info display.
		Play.Run("tap Backslash", "frames 1");
		Assert.True(cam.camera.enabled);
		Assert.False(RM.C.enabled);
		Assert.True(info.enabled);
		// Holding the keys for 10 frames moves the rig 1 m and the camera 1 m along its local z.
		// The FOV grows by 1.01 each frame: 60 × 1.01^10 ≈ 66.3. The rig is visible only while it
		// moves.
		Play.Run("hold I", "hold UpArrow", "hold RightBracket", "frames 10");
		Assert.True(rig.renderer.enabled);
		Play.Run("release I", "release UpArrow", "release RightBracket", "frames 1");
		Assert.False(rig.renderer.enabled);
		Assert.Equal(1, Vector3.Distance(start, rig.position), 3);
		Assert.Equal(1, cam.localPosition.z, 3);
		Assert.Equal(60 * Mathf.Pow(1.01f, 10), cam.camera.fieldOfView, 3);
		// These three taps turn off the dither, the motion blur and the info display.
		Play.Run("tap Slash", "tap Period", "tap Comma", "frames 1");
		Assert.False(cam.GetComponent<DitherPost>().enabled);
		Assert.False(cam.GetComponent<CameraMotionBlur>().enabled);
		Assert.False(info.enabled);
		Play.Run("tap Backslash", "frames 1");
		Assert.False(cam.camera.enabled);
		Assert.True(RM.C.enabled);
	}

	[Fact]
	public void CigaretteHand_WLiftsItWithTheCubeCounterThenLowersIt () {
		Play.Start("LoadMusic");
		Play.Frames(40);
		CigaretteAnimation cig = Find("CighandHolder").GetComponent<CigaretteAnimation>();
		Assert.False(cig.cubeCounter.enabled);
		// A tap: lifted in 0.5 s, held 1.5 s more, lowered in 0.5 s.
		Play.Run("tap W", "frames 60");
		Assert.True(cig.inProgress);
		Assert.True(cig.cubeCounter.enabled);
		Assert.Equal(0, cig.transform.localEulerAngles.x, 1);
		Play.Frames(100);
		Assert.False(cig.inProgress);
		Assert.False(cig.cubeCounter.enabled);
		Assert.Equal(70, cig.transform.localEulerAngles.x, 1);
		// Held: it stays up until W is let go.
		Play.Run("hold W", "frames 200");
		Assert.True(cig.inProgress);
		// 32 frames is just over the 0.5 s lowering.
		Play.Run("release W", "frames 32");
		Assert.False(cig.inProgress);
	}

	[Fact]
	public void SplineFollowers_RideThePropSplineTintByItsValueAndPullTowardIt () {
		Play.Start("LoadMusic");
		Play.Frames(2);
		Spline spline = Find("Prop Spline").GetComponent<Spline>();
		Transform body = Find("Spline Gravity Body"), closest = Find("Spline Closest Point");
		// This is the body's gap to the spline before the boost, compared at the end. At the
		// spawn, the closest point lies 18 m away across the ground.
		float gap = Gap(spline, body.position);
		Assert.Equal(18.0, Flat(closest.position - RM.PT.position), 1);
		Play.Run("tap X", "frames 120");
		// The board rides 40 m on, beside the middle of the spline, 15 m to its side.
		Assert.Equal(15.0, Flat(closest.position - RM.PT.position), 1);
		// About 2 s at speed 0.1: a fifth of the way; the custom values run 0 to 1 along it.
		SplineAnimator animator = Find("Spline Animator").GetComponent<SplineAnimator>();
		// The animator sits exactly on the spline at that parameter. The tint follows the custom
		// value: at 0.2, red is 0.8 and blue is 0.2.
		Assert.Equal(0.2, animator.passedTime, 1);
		Assert.Equal(0, Vector3.Distance(animator.transform.position, spline.GetPositionOnSpline(animator.passedTime)), 3);
		Color tint = Find("Spline Custom Value").renderer.material.color;
		Assert.Equal(0.8, tint.r, 1);
		Assert.Equal(0.2, tint.b, 1);
		// The gravity body must end at least 0.3 m closer to the spline.
		Assert.True(Gap(spline, body.position) < gap - 0.3f);
	}

	/// <summary>
	/// Horizontal distance: y is dropped.
	/// </summary>
	static float Flat (Vector3 v) { return new Vector2(v.x, v.z).magnitude; }

	static float Gap (Spline spline, Vector3 p) {
		// Turns the closest parameter back into a spline position and returns the straight
		// distance to it.
		return Vector3.Distance(p, spline.GetPositionOnSpline(spline.GetClosestPointParam(p, 5, 0, 1, 0.01f)));
	}

	[Fact]
	public void Props_TheLevelsPropsMoveBlinkAndPlayOnTheirOwn () {
		Play.Start("LoadMusic");
		Play.Frames(2);
		Transform windmill = Find("Windmill"), cube = Find("Perfect Cube 4"), sign = Find("Sign");
		Renderer hint = Find("Skate Hint").renderer;
		Vector3 cubeStart = cube.position;
		Quaternion mill = windmill.rotation;
		bool shown = hint.enabled;
		// Half a second is enough for the hint to blink and for the cube to rise 0.5 m.
		Play.Frames(30);
		Assert.NotEqual(shown, hint.enabled);
		Assert.Equal(0.5, cube.position.y - cubeStart.y, 1);
		// After 15 s more, the birds have played, the windmill and joint have turned, the sign
		// faces the camera within 1° and the water texture has scrolled.
		Play.Frames(900);
		Assert.Contains("birds", Play.Heard);
		Assert.True(Quaternion.Angle(mill, windmill.rotation) > 1);
		Assert.NotEqual(Quaternion.identity, Find("joint6").localRotation);
		Assert.True(Vector3.Angle(sign.forward, RM.C.transform.position - sign.position) < 1);
		Assert.True(Find("Water").renderer.material.GetTextureOffset("_MainTex").x > 0.1f);
		Assert.Equal("1280", Find("width11").GetComponent<TextMesh>().text);
		// The menu's typed window-size field.
		Play.Run("tap Escape", "frames 1", "click Width Field", "type 16a00\\n", "frames 1");
		Assert.Equal("1600", Find("Window Width").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void Props_TriggerVolumesAlongTheWay () {
		Play.Start("LoadMusic");
		// These are looked up before any frame runs. After two frames the sign is inactive, and
		// GameObject.Find returns only active objects.
		Transform door = Find("Door"), sign = Find("Hidden Sign");
		Play.Frames(2);
		AudioSource sting = Find("Music Sting").audio;
		Assert.False(sign.gameObject.activeSelf);
		Play.Run("tap X", "frames 100");
		Assert.True(sting.isPlaying);
		Assert.False(Find("Windmill").animation.enabled);
		Assert.False(Find("Tentacle").animation.enabled);
		Play.Frames(200);
		Assert.True(sign.gameObject.activeSelf);
		Play.Frames(100);
		Assert.False(sign.gameObject.activeSelf);
		// By then the door has turned 90° past the spawn yaw of 112.6°.
		Assert.Equal(112.6f + 90, door.eulerAngles.y, 1);
	}

	[Fact]
	public void Props_GlitchTextsJumpWithinTheirBounds () {
		Play.Start("Glitch");
		Transform text = Find("Glitch Text 0");
		Play.Frames(10);
		Vector3 p = text.localPosition;
		Assert.NotEqual(Vector3.zero, p);
		Assert.InRange(p.x, -3, 3);
		Assert.InRange(p.y, -2, 2);
		// Each text jumps within ±3 on x and ±2 on y, and stays at depth 5.
		Assert.Equal(5, p.z);
	}

	[Fact]
	public void StrideShatter_SpawnGivesTheShardItsThreeCorners () {
		Play.Start("LoadMusic");
		StrideShatter shard = new GameObject().AddComponent<StrideShatter>();
		// Create comes before Spawn. Spawn builds one triangle whose local vertices map back to
		// the three world corners through the shard's transform.
		shard.Create();
		Vector3 a = new Vector3(1, 2, 3), b = new Vector3(4, 2, 3), c = new Vector3(1, 6, 5);
		shard.Spawn(a, b, c);
		Mesh mesh = shard.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new int[] { 0, 1, 2 }, mesh.triangles);
		Assert.Equal(a, shard.transform.TransformPoint(mesh.vertices[0]));
		Assert.Equal(b, shard.transform.TransformPoint(mesh.vertices[1]));
		Assert.Equal(c, shard.transform.TransformPoint(mesh.vertices[2]));
	}
}
