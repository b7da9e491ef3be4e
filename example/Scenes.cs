// The host's part: the scenes other than the main level (Intro, Bedroom, TitleScreen, Tutorial, Glitch, End, TurboQuit).
using System.Collections.Generic;
using UnityEngine;

public static class Scenes {
	// DecideIntro sends a new player to the bedroom, and one who finished it to the title screen.
	public static void Intro () {
		World.Add<DecideIntro>(World.Obj("Intro", null));
	}

	// A first-person walk: the body and its camera stand for a controller outside the project (the host's
	// `walk` moves it). Walking forward (+z) from z = 0 reaches the three triggers in turn.
	public static void Bedroom () {
		GameObject body = World.Obj("Player", null, new Vector3(0, 1, 0));
		body.tag = "Player";
		World.Add<BoxCollider>(body).size = new Vector3(0.6f, 1.8f, 0.6f);
		// Kinematic: the controller moves the body; the Rigidbody is there so the triggers fire.
		World.Add<Rigidbody>(body).isKinematic = true;
		World.Add<LockCursor>(body);

		GameObject cam = World.Obj("Main Camera", body.transform, new Vector3(0, 0.7f, 0));
		cam.tag = "MainCamera";
		World.Add<Camera>(cam);
		DitherPost dither = World.Add<DitherPost>(cam);
		dither.ditherMat = World.Blank("Dither");
		vp_FPCamera fpCamera = World.Add<vp_FPCamera>(cam);

		// At z = 3: the dither comes on.
		World.Add<SuicideTrigger>(Trigger("Dither Trigger", new Vector3(0, 1, 3))).dither = dither;
		// At z = 6: the camera's pitch limit tips the view down over 2.5 s.
		World.Add<SuicideCameraTrigger>(Trigger("Camera Trigger", new Vector3(0, 1, 6))).cam = fpCamera;
		// At z = 9: saves "Finished Intro" and loads the next scene in build order (TitleScreen). It hides its own renderer.
		GameObject level = World.Box("Level Trigger", null, new Vector3(0, 1, 9), new Vector3(4, 3, 1), true);
		World.Add<SuicideLevelTrigger>(level);
	}

	// An invisible trigger box across the bedroom's walk.
	static GameObject Trigger (string name, Vector3 position) {
		GameObject go = World.Obj(name, null, position);
		BoxCollider box = World.Add<BoxCollider>(go);
		box.size = new Vector3(4, 3, 1);
		box.isTrigger = true;
		return go;
	}

	public static void TitleScreen () {
		// Menu only: the pause menu opens here too, with no player.
		World.Add<Game>(World.Obj("Game", null)).player = false;

		// TitleShake turns this camera about y = 180 with the mouse, so it stands in front of the title and looks back at it.
		GameObject cam = World.Obj("Title Camera", null, new Vector3(0, 0, 10));
		cam.transform.localEulerAngles = new Vector3(0, 180, 0);
		cam.tag = "MainCamera";
		World.Add<Camera>(cam);
		World.Add<TitleShake>(cam);

		World.Visible("Logo", null, new Vector3(0, 1.5f, 0));

		GameObject start = World.Obj("Start", null);
		AudioSource startSound = World.Add<AudioSource>(start);
		startSound.clip = World.Clip("start", 1);
		KeyToNextScene next = World.Add<KeyToNextScene>(start);
		next.key = KeyCode.Return;
		next.levelToLoad = "Tutorial";
		// Shown once the tutorial was finished: right click goes to the main level, Z to the bedroom.
		next.tutSkipText = World.Text("Skip Text", null, new Vector3(0, -2, 0), "right click: skip the tutorial   Z: the bedroom").gameObject;
		next.tutSkipText.SetActive(false);

		World.Add<FlashText>(World.Text("Press Return", null, new Vector3(0, -1, 0), "press return").gameObject).frequency = 0.5f;

		// The credits wait off to the side (fromX) and slide in to toX while Space is held.
		GameObject credits = World.Obj("Credits", null, new Vector3(-12, 0, 0));
		CreditsMenu creditsMenu = World.Add<CreditsMenu>(credits);
		creditsMenu.fromX = -12;
		creditsMenu.toX = -4;
		creditsMenu.time = 0.5f;
		World.Text("Credits Text", credits.transform, Vector3.zero, "made by a small team");
		World.Text("Credits Hint", null, new Vector3(0, -3, 0), "hold space: credits");
	}

	public static void Tutorial () {
		// Game comes first, so its Start has put the player in place before the other scripts' Start read RM.
		GameObject game = World.Obj("Game", null);
		World.Add<Game>(game);
		// The player's Sounds reads the cube count from the PerfectStrideManager on "Game"; it counts the hand's Cube Counter.
		World.Add<PerfectStrideManager>(game);

		World.Box("Floor", null, new Vector3(0, -0.5f, 0), new Vector3(300, 1, 300), false);

		// The player starts here, facing +z, and is boosted ahead once the tutorial's pause ends.
		GameObject spawner = World.Visible("Spawner", null, new Vector3(0, 1, 0));
		World.Add<Camera>(spawner);
		World.Add<SpawnerScript>(spawner).boostStart = 12;

		// Draws the tutorial's texts over the view. Not named "TutorialCamera": the player's rig has that one,
		// which Teleport turns off.
		GameObject tutCamera = World.Obj("Tutorial Text Camera", null, new Vector3(0, 0, -1000));
		Camera tutCam = World.Add<Camera>(tutCamera);
		tutCam.clearFlags = CameraClearFlags.Depth;
		tutCam.depth = 2;
		Transform ui = tutCamera.transform;

		World.Visible("Text Backdrop", ui, new Vector3(0, 0, 5));
		TextMesh hold = World.Text("Hold Text", ui, new Vector3(0, 0.5f, 4), "hold the left mouse button to begin");

		List<Transform> slides = new List<Transform>();
		string[] slideTexts = {
			"hold the left mouse button and move the mouse sideways to skate",
			"press X to boost",
			"space or the right mouse button jumps",
			"keep moving: the courses grow with your speed"
		};
		for (int i = 0; i < slideTexts.Length; i++) {
			GameObject slide = World.Obj("Slide " + i, ui, new Vector3(0, -1, 4));
			World.Text("Slide Text", slide.transform, Vector3.zero, slideTexts[i]);
			slides.Add(slide.transform);
		}
		GameObject rewind = World.Obj("Rewind Instructions", ui, new Vector3(0, -1, 4));
		World.Text("Rewind Text", rewind.transform, Vector3.zero, "rewinding: click to go on from here");

		GameObject uiHolder = World.Obj("Mouse UI", ui, new Vector3(2, -1.5f, 4));
		GameObject tutorial = World.Obj("Tutorial", null);
		AudioSource tick = World.Add<AudioSource>(tutorial);
		tick.clip = World.Clip("timer tick", 0.2f);
		TutorialScript script = World.Add<TutorialScript>(tutorial);
		// Paused at the start: Pause() runs while this is set, and the menu leaves time stopped while it is.
		script.pause = true;
		script.slides = slides.ToArray();
		script.killAfterPause = new Transform[] { hold.transform };
		script.rewindInstructions = rewind.transform;
		script.uiHolder = uiHolder.transform;
		script.mouseUp = World.Visible("Mouse Up", uiHolder.transform, Vector3.zero).transform;
		script.mouseDown = World.Visible("Mouse Down", uiHolder.transform, Vector3.zero).transform;
		script.arrowLeft = World.Visible("Arrow Left", uiHolder.transform, new Vector3(-0.5f, 0, 0)).transform;
		script.arrowRight = World.Visible("Arrow Right", uiHolder.transform, new Vector3(0.5f, 0, 0)).transform;
		script.tutCamera = tutCam;
		script.successSound = World.Clip("tutorial success", 1);

		// Two circles of eight nodes that TutorialSpline sizes by the player's recent speed.
		GameObject splines = World.Obj("Tutorial Splines", null);
		TutorialSpline tutorialSpline = World.Add<TutorialSpline>(splines);
		tutorialSpline.splineOne = Circle("Spline One", new Vector3(0, 0, 4));
		tutorialSpline.splineTwo = Circle("Spline Two", new Vector3(0, 0, -4));

		// The courses Tut2 scales by speed, the trees it rings around the first, and the forcers.
		GameObject courses = World.Obj("Courses", null);
		Tut2 tut2 = World.Add<Tut2>(courses);
		tut2.splineOne = World.Visible("Course One", courses.transform, new Vector3(0, 0, 60)).transform;
		tut2.splineTwo = World.Visible("Course Two", courses.transform, new Vector3(60, 0, 60)).transform;
		tut2.splineThree = World.Visible("Course Three", courses.transform, new Vector3(-60, 0, 60)).transform;
		GameObject trees = World.Obj("Trees", courses.transform);
		for (int i = 0; i < 8; i++) World.Visible("Tree " + i, trees.transform, Vector3.zero);
		tut2.splineFour = trees.transform;
		// Tut2 pulls the player back through a wall named polySurface8 or polySurface10 from the nearest forcer
		// below it; these sit just under the floor's top (y = 0), so one is always below the player.
		GameObject forcers = World.Obj("Forcers", null);
		for (int x = -1; x <= 1; x++)
			for (int z = -1; z <= 1; z++)
				World.Obj("Forcer", forcers.transform, new Vector3(x * 100, -0.2f, z * 100));

		// Straight ahead of the spawn: entering it saves the tutorial as finished and loads the main level.
		GameObject portal = World.Box("Portal", null, new Vector3(0, 1, 40), new Vector3(8, 6, 1), true);
		AudioSource portalSound = World.Add<AudioSource>(portal);
		portalSound.clip = World.Clip("portal", 1);
		Teleport teleport = World.Add<Teleport>(portal);
		teleport.unlocked = true;
		teleport.levelName = "LoadMusic";
		teleport.unlockTutorialSkip = true;
		teleport.enabledTexture = new Texture();
		teleport.disabledTexture = new Texture();
		script.portal = portal.transform;
	}

	// A spline of eight nodes in a circle about a centre.
	static Transform Circle (string name, Vector3 centre) {
		GameObject go = World.Obj(name, null, centre);
		Spline spline = World.Add<Spline>(go);
		for (int i = 0; i < 8; i++) {
			Vector3 p = new Vector3(Mathf.Sin(i * Mathf.PI / 4), 0, Mathf.Cos(i * Mathf.PI / 4)) * 4;
			spline.splineNodesArray.Add(World.Add<SplineNode>(World.Obj("Node " + i, go.transform, p)));
		}
		return go.transform;
	}

	// Glitches, then the credits one by one, then the degauss, then the next scene (End).
	public static void Glitch () {
		GameObject cam = World.Obj("Glitch Camera", null);
		cam.tag = "MainCamera";
		World.Add<Camera>(cam);
		World.Add<AudioSource>(cam);
		Vignetting vignette = World.Add<Vignetting>(cam);

		string[] creditTexts = { "made by a small team", "code", "art and sound", "thank you for playing" };
		// GlitchManager turns on noise[i] with credit i, for every credit but the last.
		NoiseAndGrain[] noise = new NoiseAndGrain[creditTexts.Length - 1];
		for (int i = 0; i < noise.Length; i++) {
			noise[i] = World.Add<NoiseAndGrain>(cam);
			noise[i].enabled = false;
		}
		ColorCorrectionEffect[] colors = new ColorCorrectionEffect[2];
		for (int i = 0; i < colors.Length; i++) {
			colors[i] = World.Add<ColorCorrectionEffect>(cam);
			colors[i].enabled = false;
		}

		string[] glitchTexts = { "ERROR", "SIGNAL LOST", "#@!%" };
		Transform[] text = new Transform[glitchTexts.Length];
		for (int i = 0; i < text.Length; i++) {
			TextMesh t = World.Text("Glitch Text " + i, cam.transform, new Vector3(0, 0, 5), glitchTexts[i]);
			GlitchPosition jump = World.Add<GlitchPosition>(t.gameObject);
			jump.minX = -3; jump.maxX = 3;
			jump.minY = -2; jump.maxY = 2;
			text[i] = t.transform;
		}

		Transform[] credits = new Transform[creditTexts.Length];
		for (int i = 0; i < credits.Length; i++)
			credits[i] = World.Text("Credit " + i, cam.transform, new Vector3(0, 0, 5), creditTexts[i]).transform;

		// Shown after the last credit; its sound ending loads the next scene.
		GameObject degauss = World.Visible("Degauss", cam.transform, new Vector3(0, 0, 6));
		World.Add<AudioSource>(degauss).clip = World.Clip("degauss", 1.5f);
		degauss.SetActive(false);

		GlitchManager manager = World.Add<GlitchManager>(cam);
		manager.numberOfGlitches = 20;
		manager.noise = noise;
		manager.colors = colors;
		manager.text = text;
		manager.vignette = vignette;
		manager.credits = credits;
		manager.clips = new AudioClip[] { World.Clip("glitch 0", 0.5f), World.Clip("glitch 1", 0.3f), World.Clip("glitch 2", 0.8f) };
		manager.degauss = degauss.transform;
	}

	// Right click opens the URL; Return loads the next scene (TurboQuit); Escape is EscapeToQuit's.
	public static void End () {
		GameObject cam = World.Obj("End Camera", null);
		cam.tag = "MainCamera";
		World.Add<Camera>(cam);
		World.Add<AudioSource>(cam).clip = World.Clip("end", 1);
		// A placeholder address: the project names none.
		World.Add<KeyLoadsURL>(cam).URL = "http://example.com/";
		World.Add<EscapeToQuit>(cam);
		World.Text("End Text", cam.transform, new Vector3(0, 0, 5), "the end");
		World.Text("End Keys", cam.transform, new Vector3(0, -1, 5), "right click: the website   return: go on   escape: quit");
	}

	// Flickers the window's size and a colour for six seconds, then quits.
	public static void TurboQuit () {
		GameObject cam = World.Obj("Camera", null, new Vector3(0, 0, -5));
		cam.tag = "MainCamera";
		World.Add<Camera>(cam);
		World.Add<TurboQuit>(World.Visible("Turbo", null, Vector3.zero));
	}
}
