using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Rewind and forward, trail lifetime, water and wipe-out, and player sounds, in the main level.
public class RewindTests {
	[Fact]
	public void Rewind_MovesBackAndForthAlongTheTrailAndAClickResumesAndShattersTheCut () {
		Play.Start("LoadMusic");
		// Boost ahead; turn 48° and boost again: the way bends 24°; turn back along it and boost a third time.
		Play.Run("frames 10", "tap X", "frames 30", "axis Mouse X 1", "frames 8", "axis Mouse X 0", "tap X", "frames 20",
			"axis Mouse X -1", "frames 4", "axis Mouse X 0", "tap X", "frames 20");
		List<Point> trail = new List<Point>(RM.P._trail.points);
		Transform player = RM.P.transform;
		Vector3 end = player.position;
		Material dither = RM.C.GetComponent<DitherPost>().ditherMat;
		Assert.Equal(0.8f, dither.GetFloat("_ColorNumber"), 3);

		// Back to before the third boost, then a little forward.
		Play.Run("hold Rewind", "frames 24", "release Rewind");
		Assert.True(RM.P.rewinding);
		Vector3 back = player.position;
		Assert.True(Vector3.Distance(back, end) > 15);
		Assert.True(DistanceToTrail(trail, 0, back) < 0.05f);
		float colour = dither.GetFloat("_ColorNumber");
		Assert.True(colour < 0.7f);
		Play.Run("hold Forward", "frames 3", "release Forward");
		Assert.True(Vector3.Distance(player.position, end) < Vector3.Distance(back, end));
		Assert.True(DistanceToTrail(trail, 0, player.position) < 0.05f);
		Assert.True(dither.GetFloat("_ColorNumber") > colour);

		// A click resumes with the velocity stored at the trail point reached; the trail keeps the points before it.
		Play.Run("tap mouse0");
		Assert.False(RM.P.rewinding);
		List<Point> points = RM.P._trail.points;
		int cut = points.Count - 1;
		Assert.Equal(trail[cut].velocity, RM.PR.velocity);
		Assert.True(RM.PR.velocity.magnitude < trail[trail.Count - 1].velocity.magnitude - 10);
		for (int i = 0; i < cut; i++) Assert.Same(trail[i], points[i]);

		// The cut part (straight, ahead of the camera) breaks into flat pieces along it, which pulse.
		Assert.NotNull(GameObject.Find("Shatter"));
		Play.Frames(1);
		PulseBehavior[] pieces = (PulseBehavior[])Object.FindObjectsOfType(typeof(PulseBehavior));
		Assert.NotEmpty(pieces);
		foreach (PulseBehavior piece in pieces) {
			Assert.True(DistanceToTrail(trail, cut, piece.transform.position) < 0.2f);
			Vector3[] v = piece.GetComponent<MeshFilter>().mesh.vertices;
			Assert.True(Mathf.Abs(Vector3.Cross(v[1] - v[0], v[2] - v[0]).normalized.y) > 0.99f);
		}
		Play.Frames(5);
		Assert.True(pieces[0].transform.localScale.x > 1.2f);
		Assert.Equal(0, Engine.exceptions);
	}

	// How far a point lies from the trail's polyline, from its point "from" on.
	static float DistanceToTrail (List<Point> trail, int from, Vector3 p) {
		float best = float.MaxValue;
		for (int i = from; i < trail.Count - 1; i++) {
			Vector3 a = trail[i].position, ab = trail[i + 1].position - a;
			float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude) : 0;
			best = Mathf.Min(best, Vector3.Distance(p, a + ab * t));
		}
		return best;
	}

	[Fact]
	public void Trail_PointsOlderThanLifeTimeShatterOff () {
		Play.Start("LoadMusic");
		// A second at 20 m/s, a half turn and a boost back: the skater stands still at the trail's end.
		Play.Run("frames 10", "tap X", "frames 60", "axis Mouse X 1", "frames 30", "axis Mouse X 0", "tap X", "frames 5");
		Trail trail = RM.P._trail;
		Point first = trail.points[0];
		int count = trail.points.Count;
		Assert.True(count > 3);
		while (trail.points.Count == count && Time.time < 20) Play.Frames(1);
		Assert.InRange(Time.time, first.timeCreated + trail.lifeTime - 0.05f, first.timeCreated + trail.lifeTime + 0.05f);
		Assert.DoesNotContain(first, trail.points);
		Assert.NotNull(GameObject.Find("Shatter"));
		Play.Frames(120);
		foreach (Point p in trail.points) Assert.True(Time.time - p.timeCreated <= trail.lifeTime);
	}

	[Fact]
	public void Water_UnderTheWaveFogSplashDrownAndAWipeOutUntilRewoundOut () {
		Play.Start("LoadMusic");
		// 40 m/s: off the ramp, over the floor's end and down into the water.
		Play.Run("frames 10", "tap X", "frames 1", "tap X");
		while (!RM.P.underWater && Time.frameCount < 900) Play.Frames(1);
		Assert.True(RM.P.underWater);
		Assert.True(RenderSettings.fog);
		Assert.Contains("water splash", Play.PlayerHeard);
		Assert.Contains("water drown", Play.PlayerHeard);
		Assert.False(RM.P.eatingIt);
		Play.Frames(35);
		Assert.True(RM.P.eatingIt);
		Assert.True(RM.P.ateIt.renderer.enabled);

		Play.Run("hold Rewind", "frames 40");
		Assert.False(RM.P.underWater);
		Assert.False(RenderSettings.fog);
		Assert.False(RM.P.ateIt.renderer.enabled);
	}

	[Fact]
	public void WipeOut_AirborneAtAnOddAngleShowsTheSignUntilTheLanding () {
		Play.Start("LoadMusic");
		Play.Run("frames 10", "tap X");
		// On the ramp the skater leans 20°; Left Shift held keeps it leaning as it flies off.
		while (RM.P.transform.up.y > 0.95f && Time.frameCount < 600) Play.Frames(1);
		Play.Run("hold LeftShift");
		while (RM.P.grounded && Time.frameCount < 600) Play.Frames(1);
		Play.Frames(20);
		Assert.False(RM.P.eatingIt);
		Play.Frames(15);
		Assert.True(RM.P.eatingIt);
		Assert.True(RM.P.ateIt.renderer.enabled);

		// Upright again in the air, the sign stays until the landing.
		Play.Run("release LeftShift", "frames 20");
		Assert.Equal(1, RM.P.transform.up.y, 3);
		Assert.False(RM.P.grounded);
		Assert.True(RM.P.ateIt.renderer.enabled);
		while (!RM.P.grounded && Time.frameCount < 900) Play.Frames(1);
		Play.Frames(1);
		Assert.False(RM.P.eatingIt);
		Assert.False(RM.P.ateIt.renderer.enabled);
	}

	[Fact]
	public void Sounds_SkatingJumpingDivingRewindingAndSmokingAreHeard () {
		Play.Start("LoadMusic");
		// Through the cubes, a cigarette, a jump, a dive back down, then a rewind.
		Play.Run("frames 10", "tap X", "frames 5", "tap W", "frames 20", "tap Space", "frames 30", "hold Space", "frames 30",
			"release Space", "frames 10", "hold Rewind", "frames 10");
		foreach (string clip in new string[] { "scraping", "cigarette", "jump", "wind", "dive", "landing", "freeze time", "rewind time", "unrewind time" })
			Assert.Contains(clip, Play.PlayerHeard);
		Assert.True(Play.PlayerHeard.Contains("collect one") || Play.PlayerHeard.Contains("collect two") || Play.PlayerHeard.Contains("collect three"));
		Assert.True(Playing("rewind time"));
		Assert.False(Playing("wind"));
	}

	[Fact]
	public void Sounds_AllStopWhileTheMenuIsOpenAndTheLoopsComeBackAfter () {
		Play.Start("LoadMusic");
		Play.Run("frames 10", "tap X", "frames 30", "hold Rewind", "frames 10");
		Assert.True(Playing("scraping"));
		Assert.True(Playing("freeze time"));
		Play.Run("tap Escape", "frames 1");
		foreach (AudioSource a in RM.P.GetComponents<AudioSource>()) Assert.False(a.isPlaying);
		Play.Frames(30);
		foreach (AudioSource a in RM.P.GetComponents<AudioSource>()) Assert.False(a.isPlaying);
		Play.Run("tap Escape", "frames 1");
		Assert.True(Playing("scraping"));
		Assert.True(Playing("freeze time"));
		Assert.True(Playing("rewind time"));
	}

	// Whether a source on the player plays the clip.
	static bool Playing (string clip) {
		foreach (AudioSource a in RM.P.GetComponents<AudioSource>()) if (a.clip != null && a.clip.name == clip && a.isPlaying) return true;
		return false;
	}
}
