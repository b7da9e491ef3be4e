// The host's part: the prefabs that Resources.Load hands out: the Player (skater, camera rig, HUD and hand),
// the Menu (pause menu and display settings) and the Arrow that PlayerScript sends across the perfect-turn HUD.
using System.Collections.Generic;
using UnityEngine;

public static class Prefabs {

	// --- Player ---

	public static GameObject Player () {
		GameObject player = World.Obj("Player", null);
		player.tag = "Player";
		// Its own rays (grounded, auto-jump) start at the feet or inside the body: rays pass through it.
		player.layer = 2;
		// The origin is at the feet: the grounded ray runs from 1 above it to 0.6 below.
		SphereCollider body = World.Add<SphereCollider>(player);
		body.center = new Vector3(0, 0.5f, 0);
		body.radius = 0.5f;
		Rigidbody rb = World.Add<Rigidbody>(player);
		// Mass 1, so that jumpForce and speedBoost (impulses) are speeds.
		rb.mass = 1;
		rb.drag = 0;
		// PlayerScript pulls it down by its own gravity each FixedUpdate.
		rb.useGravity = false;

		PlayerScript ps = World.Add<PlayerScript>(player);
		ps.jumpForce = 7;
		ps.downForce = 30;
		ps.speedBoost = 20;
		// A request flag that Boost sets: cleared, so that no boost sound plays as a level starts.
		ps.boostSound = false;
		// The sideways push per physics step, by forward speed / 100: strong from a standstill, softer when fast.
		ps.accelCurve = new AnimationCurve(new Keyframe(0, 5, 0, -4), new Keyframe(0.3f, 4, -4, -4), new Keyframe(1, 1.5f, -2, 0));

		Sounds sounds = World.Add<Sounds>(player);
		World.Add<AudioSource>(player);
		sounds.boostSound = World.Clip("boost", 1.5f);
		sounds.skateSound = World.Clip("skate", 0.5f);
		sounds.jumpSound = World.Clip("jump", 0.4f);
		sounds.landingSound = World.Clip("landing", 0.5f);
		sounds.scrapingSound = World.Clip("scraping", 2);
		sounds.waterSplash = World.Clip("water splash", 1.5f);
		sounds.waterDrown = World.Clip("water drown", 2.5f);
		sounds.menuAppear = World.Clip("menu appear", 0.5f);
		sounds.windSound = World.Clip("wind", 4);
		sounds.hitWall = World.Clip("hit wall", 0.5f);
		sounds.ateIt = World.Clip("ate it", 1);
		sounds.freezeTime = World.Clip("freeze time", 2);
		sounds.rewindTime = World.Clip("rewind time", 2);
		sounds.unrewindTime = World.Clip("unrewind time", 2);
		sounds.diveSound = World.Clip("dive", 2);
		sounds.cigSound = World.Clip("cigarette", 2.5f);
		sounds.collectOne = World.Clip("collect one", 0.6f);
		sounds.collectTwo = World.Clip("collect two", 0.7f);
		sounds.collectThree = World.Clip("collect three", 0.8f);
		sounds.shatter = World.Clip("shatter", 1.2f);
		sounds.strideComplete = World.Clip("stride complete", 2);
		sounds.strideloop = World.Clip("stride loop", 3);

		// The trail is drawn from the feet (a direct child: it reads its parent's rigidbody).
		GameObject trailGo = World.Obj("Trail", player.transform);
		Trail trail = World.Add<Trail>(trailGo);
		LineRenderer line = World.Add<LineRenderer>(trailGo);
		trail.material = World.Blank("Trail");
		line.sharedMaterial = trail.material;
		trail.size = 0.3f;
		trail.lifeTime = 10;
		trail.minVertexDistance = 0.5f;
		trail.maxVertexDistance = 10;
		trail.maxAngle = 3;
		ps._trail = trail;

		GameObject bumper = World.Obj("WipeOut Bumper", player.transform, new Vector3(0, 0.5f, 0.6f));
		World.Add<WipeOutBumper>(bumper);
		ps.wipeOut = bumper.transform;

		// PlayerScript turns this pivot toward the velocity and gives the holder the camera's pitch.
		GameObject particlePivot = World.Obj("Particle Pivot", player.transform, new Vector3(0, 1, 0));
		World.Obj("Particle Holder", particlePivot.transform);

		// The camera rig. PlayerScript detaches "Camera Holder Pitch" and keeps it at the feet + its height;
		// it lowers "Camera Holder" from 0.8 to 0 while skating and plays its landing animation.
		GameObject holderPitch = World.Obj("Camera Holder Pitch", player.transform, new Vector3(0, 1, 0));
		GameObject holder = World.Obj("Camera Holder", holderPitch.transform, new Vector3(0, 0.8f, 0));
		World.Add<Animation>(holder).length = 0.4f;
		GameObject camPitch = World.Obj("Cam Pitch", holder.transform);
		GameObject main = World.Obj("Main Camera", camPitch.transform);
		main.tag = "MainCamera";
		World.Add<Camera>(main);
		Vignetting vignette = World.Add<Vignetting>(main);
		CameraMotionBlur blur = World.Add<CameraMotionBlur>(main);
		blur.velocityScale = 0.375f;
		BoostEffect boost = World.Add<BoostEffect>(main);
		boost.vignetteScript = vignette;
		boost.blurScript = blur;
		boost.maxAbberation = 12;
		boost.maxWhiteVignette = 6;
		boost.maxBlur = 1.5f;
		boost.fovToAdd = 15;
		boost.time = 1.2f;
		World.Add<DitherPost>(main).ditherMat = World.Blank("Dither");

		// Overlay cameras, drawn over the main view in this order.
		Camera perfectCamera = Overlay("Perfect Camera", main.transform, 1);
		Overlay("UI Camera", main.transform, 2);
		Camera handCamera = Overlay("Hand Camera", main.transform, 3);
		// Teleport turns it off on entering a portal (in every level); the tutorial's hints are drawn by it.
		Overlay("TutorialCamera", main.transform, 4);

		// The perfect-turn HUD in front of the perfect camera: arrows fly from the crosshair to the turn object.
		GameObject hud = World.Obj("Perfect HUD", perfectCamera.transform, new Vector3(0, -0.25f, 1));
		GameObject crosshair = World.Obj("Perfect Crosshair", hud.transform);
		Small(World.Visible("Crosshair", crosshair.transform, Vector3.zero), 0.03f);
		ps.perfectCrosshair = crosshair.transform;
		// Its children are all faded in and out together; the turn object swings with it by the turn angle.
		GameObject turn = World.Obj("Perfect Turn", hud.transform);
		Small(World.Visible("Turn Arrow 1", turn.transform, new Vector3(0, 0, 0.1f)), 0.03f);
		Small(World.Visible("Turn Arrow 2", turn.transform, new Vector3(0, 0, 0.2f)), 0.03f);
		GameObject turnObject = Small(World.Visible("Perfect Turn Object", turn.transform, new Vector3(0, 0, 0.3f)), 0.05f);
		ps.perfectTurn = turn.transform;
		ps.perfectTurnObject = turnObject.transform;
		ps.leftSide = Small(World.Visible("Left Side", hud.transform, new Vector3(-0.3f, 0, 0.15f)), 0.05f).transform;
		ps.rightSide = Small(World.Visible("Right Side", hud.transform, new Vector3(0.3f, 0, 0.15f)), 0.05f).transform;
		ps.perfectStrideIndicator = World.Visible("Perfect Stride Indicator", hud.transform, new Vector3(0, 0.5f, 0)).transform;
		// Its placeholder art is a plain quad facing the camera, so that its shatter has two triangles to break.
		Mesh quad = ps.perfectStrideIndicator.GetComponent<MeshFilter>().sharedMesh;
		quad.vertices = new Vector3[] { new Vector3(-0.1f, -0.05f, 0), new Vector3(-0.1f, 0.05f, 0), new Vector3(0.1f, -0.05f, 0), new Vector3(0.1f, 0.05f, 0) };
		quad.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
		TextMesh ateIt = World.Text("Ate It", hud.transform, new Vector3(0, 0.3f, 0), "ATE IT");
		ateIt.renderer.enabled = false;
		ps.ateIt = ateIt.transform;
		sounds.ateItTransform = ateIt.transform;
		TextMesh appeared = World.Text("Perfect Stride Appeared", hud.transform, new Vector3(0, 0.4f, 0), "A PERFECT STRIDE HAS APPEARED");
		appeared.renderer.enabled = false;
		ps.aPerfectStrideHasAppeared = appeared.transform;
		// The tutorial's hold-to-start dots (PlayerScript hides them; TutorialScript lights them one by one).
		GameObject timer = World.Obj("Timer", hud.transform, new Vector3(0, 0.15f, 0));
		for (int i = 0; i < 5; i++) Small(World.Visible("Timer Dot " + (i + 1), timer.transform, new Vector3(-0.1f + 0.05f * i, 0, 0)), 0.03f);
		ps.timer = timer.transform;

		// The hand with the cigarette (W) and the cube counter on it, drawn by the hand camera.
		GameObject hand = World.Obj("CighandHolder", handCamera.transform, new Vector3(0.3f, -0.3f, 0.6f));
		CigaretteAnimation cig = World.Add<CigaretteAnimation>(hand);
		cig.time = 0.5f;
		cig.timeHeld = 1.5f;
		// Lifted from below the view: turned down 70 degrees and 0.4 nearer.
		cig.startX = 70;
		cig.startZ = 0;
		cig.startZPos = -0.4f;
		cig.handRenderer = World.Visible("Hand", hand.transform, Vector3.zero).renderer;
		GameObject cigarette = World.Visible("Cigarette", hand.transform, new Vector3(-0.05f, 0.1f, 0));
		cig.cigRenderer = cigarette.renderer;
		TrailRenderer smoke = World.Add<TrailRenderer>(World.Obj("Smoke", cigarette.transform, new Vector3(0, 0, 0.05f)));
		smoke.sharedMaterial = World.Blank("Smoke");
		smoke.time = 2;
		cig.smokeLine = smoke;
		TextMesh counter = World.Text("Cube Counter", hand.transform, new Vector3(0, 0.05f, -0.05f), "000/0");
		cig.cubeCounter = counter.renderer;
		cig.cubeCounterTri = World.Visible("Cube Counter Tri", hand.transform, new Vector3(-0.06f, 0.05f, -0.05f)).renderer;

		return player;
	}

	static Camera Overlay (string name, Transform parent, float depth) {
		Camera c = World.Add<Camera>(World.Obj(name, parent));
		c.depth = depth;
		c.clearFlags = CameraClearFlags.Depth;
		return c;
	}

	static GameObject Small (GameObject go, float size) {
		go.transform.localScale = new Vector3(size, size, size);
		return go;
	}

	// --- Menu ---

	// The items of the menu that open with it: MenuScript calls their TransitionIn on each open and close.
	static List<Transform> opening;

	public static GameObject Menu () {
		// Far below the levels (a falling player stops at y -80), so nothing in a level meets its buttons.
		GameObject root = World.Obj("Menu", null, new Vector3(0, -500, 0));
		// Beside "menu", not in it: MenuScript hides the children of "menu" that are not open buttons.
		// The buttons stand in the plane z = 0, 2 in front of it, within x -1.4..1.4 and y -0.9..0.9.
		World.Add<Camera>(World.Obj("Menu Camera", root.transform, new Vector3(0, 0, -2))).depth = 10;
		GameObject menuGo = World.Obj("menu", root.transform);
		MenuScript menu = World.Add<MenuScript>(menuGo);
		Transform m = menuGo.transform;
		Material on = World.Blank("On"), off = World.Blank("Off");
		opening = new List<Transform>();

		Menu_ResumeButton resume = Button<Menu_ResumeButton>("Resume", m, -1.1f, 0.6f, 0.5f, 0.12f, true);
		resume.Menu = m;
		resume.on = on;
		resume.off = off;
		Menu_CloseButton quit = Button<Menu_CloseButton>("Quit", m, -1.1f, 0.4f, 0.5f, 0.12f, true);
		quit.on = on;
		quit.off = off;
		Menu_CloseButton turbo = Button<Menu_CloseButton>("Turbo Quit", m, -1.1f, 0.2f, 0.5f, 0.12f, true);
		turbo.on = on;
		turbo.off = off;
		turbo.turbo = true;

		// The FOV box; the size boxes of the resolution bar end its editing too.
		Menu_FOVButton fov = Button<Menu_FOVButton>("FOV", m, -0.4f, -0.05f, 0.3f, 0.12f, true);
		fov.text = World.Text("fovText", fov.transform, new Vector3(0, 0, -0.02f), "");

		// The resolution bar template, hidden; the ratio and custom buttons clone it. It is turned so that
		// its forward points down the screen: the clones are laid out along it 0.09 apart (boxes 0.08 high).
		// Its size boxes stand right of its own box; their colliders are on only in a custom bar.
		GameObject bar = Box("Resolution Bar", m, 0.1f, 0.55f, 0.5f, 0.08f);
		bar.transform.localRotation = Quaternion.Euler(90, 0, 0);
		bar.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.02f, 0.08f);
		Menu_ResolutionButton res = World.Add<Menu_ResolutionButton>(bar);
		// Picking a bar unclicks the other bars.
		res.closeOthersWhenClicked = true;
		res.mainMaterial = off;
		res.selectedMaterial = on;
		GameObject widthBacking = World.Visible("button_width", bar.transform, new Vector3(-0.12f, 0, 0));
		World.Text("widthText", widthBacking.transform, Vector3.zero, "");
		GameObject heightBacking = World.Visible("button_height", bar.transform, new Vector3(0.12f, 0, 0));
		World.Text("heightText", heightBacking.transform, Vector3.zero, "");
		res.buttonBackings = new Transform[] { widthBacking.transform, heightBacking.transform };
		Menu_SizeBox widthSet = SizeBox("button_widthSet", bar.transform, 0.36f, false, fov.transform);
		Menu_SizeBox heightSet = SizeBox("button_heightSet", bar.transform, 0.56f, true, fov.transform);
		widthSet.other = heightSet.transform;
		heightSet.other = widthSet.transform;

		GameObject caution = World.Text("Caution", m, new Vector3(0.3f, 0.42f, 0), "CAUTION: A CUSTOM SIZE MAY NOT SUIT THE DISPLAY").gameObject;

		// The ratio buttons; the one matching the saved size opens its bars with the menu.
		Menu_RatioButton[] ratios = {
			Ratio("Ratio 4:3", m, -0.4f, 4, 3, bar.transform),
			Ratio("Ratio 5:4", m, -0.1f, 5, 4, bar.transform),
			Ratio("Ratio 16:10", m, 0.2f, 16, 10, bar.transform),
			Ratio("Ratio 16:9", m, 0.5f, 16, 9, bar.transform)
		};
		Menu_CustomButton custom = Button<Menu_CustomButton>("Custom", m, 0.8f, 0.75f, 0.26f, 0.1f, true);
		custom.resolutionBar = bar.transform;
		custom.caution = caution.transform;
		// Each one closes the bars of all of them, its own included.
		Transform[] closeList = { ratios[0].transform, ratios[1].transform, ratios[2].transform, ratios[3].transform, custom.transform };
		foreach (Menu_RatioButton r in ratios) r.closeList = closeList;
		custom.closeList = closeList;

		Menu_FullScreenButton full = Button<Menu_FullScreenButton>("Full Screen", m, 0, -0.05f, 0.3f, 0.12f, true);
		full.on = on;
		full.off = off;
		Menu_VSyncButton vsync = Button<Menu_VSyncButton>("VSync", m, 0.4f, -0.05f, 0.3f, 0.12f, true);
		vsync.on = on;
		vsync.off = off;
		World.Add<Menu_VerticalSync>(vsync.gameObject);

		// Anti-aliasing: the choices drop down from their button (hidden until then).
		Menu_DropMenu aaDrop = Button<Menu_DropMenu>("Anti-Aliasing", m, -0.4f, -0.3f, 0.3f, 0.1f, true);
		int[] levels = { 0, 2, 4, 8 };
		Menu_AntiAliButton[] aa = new Menu_AntiAliButton[levels.Length];
		for (int i = 0; i < levels.Length; i++) {
			aa[i] = Button<Menu_AntiAliButton>(levels[i] == 0 ? "AA Off" : "AA " + levels[i] + "x", m, -0.1f + 0.25f * i, -0.3f, 0.22f, 0.1f, false);
			aa[i].antiA = levels[i];
			aa[i].on = on;
			aa[i].off = off;
		}
		aaDrop.menuItems = new Transform[aa.Length];
		for (int i = 0; i < aa.Length; i++) {
			aaDrop.menuItems[i] = aa[i].transform;
			List<Transform> others = new List<Transform>();
			foreach (Menu_AntiAliButton a in aa) if (a != aa[i]) others.Add(a.transform);
			aa[i].others = others.ToArray();
		}

		// Mouse sensitivity: a row of ten segments between a minus and a plus button.
		Menu_ChangeMouseSens less = Button<Menu_ChangeMouseSens>("Mouse Sens -", m, -0.4f, -0.55f, 0.2f, 0.1f, true);
		GameObject sensGo = World.Obj("Mouse Sens", m, new Vector3(0.15f, -0.55f, 0));
		Menu_MouseSens sens = World.Add<Menu_MouseSens>(sensGo);
		sens.open = true;
		sens.on = on;
		sens.off = off;
		sens.others = new Transform[10];
		for (int i = 0; i < 10; i++) sens.others[i] = World.Visible("Sens Segment " + i, sensGo.transform, new Vector3(-0.225f + 0.05f * i, 0, 0)).transform;
		opening.Add(sensGo.transform);
		Menu_ChangeMouseSens more = Button<Menu_ChangeMouseSens>("Mouse Sens +", m, 0.65f, -0.55f, 0.2f, 0.1f, true);
		less.mouseSens = more.mouseSens = sensGo.transform;
		less.increment = -0.5f;
		more.increment = 0.5f;

		// Typed window size fields on their texts (they show Screen's size; nothing reads them).
		TextField("Window Width", "Width Field", m, -0.4f, true);
		TextField("Window Height", "Height Field", m, 0, false);

		Button<Menu_SetButton>("Apply", m, 0.65f, -0.8f, 0.3f, 0.12f, true);

		menu.toOpen = opening.ToArray();
		return root;
	}

	// A visible box in the menu plane at (x, y), tagged as a button.
	static GameObject Box (string name, Transform parent, float x, float y, float width, float height) {
		GameObject go = World.Box(name, parent, new Vector3(x, y, 0), new Vector3(width, height, 0.02f), false);
		go.tag = "Button";
		return go;
	}

	// A clickable menu item; an open one stays shown when MenuScript starts, and opens with the menu.
	static T Button<T> (string name, Transform parent, float x, float y, float width, float height, bool open) where T : Menu_ButtonScript {
		T b = World.Add<T>(Box(name, parent, x, y, width, height));
		b.open = open;
		if (open) opening.Add(b.transform);
		return b;
	}

	static Menu_RatioButton Ratio (string name, Transform parent, float x, float width, float height, Transform bar) {
		Menu_RatioButton r = Button<Menu_RatioButton>(name, parent, x, 0.75f, 0.26f, 0.1f, true);
		r.width = width;
		r.height = height;
		r.resolutionBar = bar;
		return r;
	}

	// A four-digit box of the resolution bar. Its text starts as "0000" (editing strips the zeros of the
	// shown text, so it must not be empty) and hidden; its collider is off until the bar is a custom one.
	static Menu_SizeBox SizeBox (string name, Transform bar, float x, bool height, Transform fov) {
		GameObject go = World.Box(name, bar, new Vector3(x, 0, 0), new Vector3(0.18f, 0.02f, 0.08f), false);
		go.tag = "Button";
		go.GetComponent<BoxCollider>().enabled = false;
		Menu_SizeBox box = World.Add<Menu_SizeBox>(go);
		box.height = height;
		box.other2 = fov;
		box.text = World.Text(name + "Text", go.transform, Vector3.zero, "0000");
		box.text.renderer.enabled = false;
		return box;
	}

	// A text shown in the menu (a plain open item, so that MenuScript keeps it) with its typed field.
	static void TextField (string textName, string fieldName, Transform parent, float x, bool width) {
		TextMesh text = World.Text(textName, parent, new Vector3(x, -0.8f, 0), "");
		World.Add<Menu_ButtonScript>(text.gameObject).open = true;
		opening.Add(text.transform);
		World.Add<TextFieldScript>(Box(fieldName, text.transform, 0, 0, 0.3f, 0.1f)).width = width;
	}

	// --- Arrow ---

	// A small arrow; PlayerScript places it at the crosshair, fades it with the turn arrows and flies it to the turn object.
	public static GameObject Arrow () {
		return Small(World.Visible("Arrow", null, Vector3.zero), 0.03f);
	}
}
