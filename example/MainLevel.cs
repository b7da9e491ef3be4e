// The host's part: the main level, LoadMusic. Its objects, names, tags and inspector values; the scripts do the rest.
using UnityEngine;

public static class MainLevel {
	// LocationSave.Initialize puts the player here on a first run (no "SpawnPosition" saved), facing yaw 112.6,
	// so the level is laid out around that point: "ahead" is along that heading, mostly +x.
	static readonly Vector3 spawn = new Vector3(-692.16f, 103.05f, 333f);
	const float yaw = 112.6f;
	// The floor's top, 5 cm under the spawn (the player's origin is at its feet): it starts grounded.
	const float floorY = 103;

	public static void Build () {
		// Game first: its Start instantiates the Player and the Menu, which the other scripts' Start look up.
		GameObject game = World.Obj("Game", null);
		World.Add<Game>(game);
		World.Add<PerfectStrideManager>(game);
		// PerfectStrideCheck gets the PerfectStrideManager from its own object.
		World.Add<PerfectStrideCheck>(game);

		// Ground: the spawn is near the floor's back edge (x = -740); the floor ends about 185 m ahead (x = -520) over the water.
		World.Box("Floor", null, new Vector3(-630, floorY - 0.5f, 283), new Vector3(220, 1, 300), false);
		// The water's height is a wave that PlayerScript computes around y = 0; this object only has to exist.
		GameObject water = World.Visible("Water", null, new Vector3(-630, 0, 283));
		water.tag = "Water";
		water.layer = 4;
		water.transform.localScale = new Vector3(2000, 1, 2000);
		World.Add<ScrollUVs>(water).uvAnimationRate = new Vector2(0.02f, 0.01f);
		// Below the water: falling this far reloads the level.
		Trigger("Kill Plane", new Vector3(-630, -60, 283), new Vector3(3000, 10, 3000)).AddComponent<ResetPlayerOnTouch>();

		LocationSpawn();
		Cubes();
		GameObject stride = Stride();
		Portals(stride);

		// A ramp on the way, 115 m ahead, rising 4 m: a jump, then the floor's edge and the water.
		GameObject ramp = World.Box("Ramp", null, At(115, 0, 1.5f), new Vector3(8, 1, 12), false);
		ramp.transform.rotation = Quaternion.Euler(-20, yaw, 0);
		ramp.tag = "Ramp";

		// The level's exit, 60 m ahead and 40 m to the left: loads the next level in the build (Glitch).
		Trigger("Level Exit", At(60, -40, 2), new Vector3(10, 6, 10)).AddComponent<LevelTransition>();

		GameObject keys = World.Obj("Debug Keys", null);
		World.Add<KeyToClearPrefs>(keys);
		World.Add<ResetScene>(keys);

		// The speed in numbers on the screen.
		GameObject speed = World.Obj("Player Speed", null, new Vector3(0.9f, 0.9f, 0));
		World.Add<GUIText>(speed);
		World.Add<PlayerSpeed>(speed);

		// The speed in digit meshes, three digits: UIScript swaps each digit's mesh for the number's.
		GameObject digits = World.Obj("Speed Digits", null, At(4, 0, 3));
		UIScript ui = World.Add<UIScript>(digits);
		ui.numberMeshes = new Mesh[10];
		for (int i = 0; i < 10; i++) {
			ui.numberMeshes[i] = new Mesh();
			ui.numberMeshes[i].name = "Digit " + i;
		}
		ui.numberTransforms = new Transform[3];
		for (int i = 0; i < 3; i++) ui.numberTransforms[i] = World.Visible("Speed Digit " + (i + 1), digits.transform, new Vector3(0.6f * i, 0, 0)).transform;
		ui._cameraTransform = digits.transform;

		// The board under the player's feet, with its helm as first child.
		GameObject board = World.Visible("HoverBoard", null, spawn);
		World.Visible("Helm", board.transform, Vector3.zero);
		World.Add<HoverBoard>(board);

		CaptureRig();
		Settings();
		SplineFollowers(board.transform);
		Props();
	}

	// A point ahead metres along the spawn heading, right metres to its right, up metres above the floor.
	static Vector3 At (float ahead, float right, float up) {
		return new Vector3(spawn.x, floorY, spawn.z) + Quaternion.Euler(0, yaw, 0) * new Vector3(right, up, ahead);
	}

	// A trigger volume across the way, on layer 2 ("Ignore Raycast") so the player's ground ray goes through it.
	static GameObject Trigger (string name, Vector3 position, Vector3 size) {
		GameObject go = World.Box(name, null, position, size, true);
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		go.layer = 2;
		return go;
	}

	static AudioSource Sound (GameObject go, string clip, float length) {
		AudioSource a = World.Add<AudioSource>(go);
		a.clip = World.Clip(clip, length);
		return a;
	}

	// Where LocationSave spawns the player: the first zone is the spawn itself, the others further on.
	static void LocationSpawn () {
		GameObject spawner = World.Obj("LocationSpawn", null, spawn);
		LocationSave save = World.Add<LocationSave>(spawner);
		string[] names = { "Spawn Start", "Spawn Stride", "Spawn Portals" };
		float[] ahead = { 0, 35, 85 };
		save.zones = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++) {
			GameObject zone = World.Visible(names[i], spawner.transform, Vector3.zero);
			zone.transform.position = At(ahead[i], 0, spawn.y - floorY);
			zone.transform.rotation = Quaternion.Euler(0, yaw, 0);
			save.zones[i] = zone.transform;
		}
		save.initalStartZone = save.zones[0];
	}

	// Three cubes in a zone on the straight way (8, 16 and 24 m ahead) and one loose cube off to the right.
	// Their names are their PlayerPrefs keys ("Tri" + name), so each is unique.
	static void Cubes () {
		GameObject zone = World.Obj("Cube Zone", null, At(16, 0, 0));
		World.Add<PerfectStrideZone>(zone);
		for (int i = 0; i < 3; i++) Cube("Perfect Cube " + (i + 1), zone.transform, At(8 + 8 * i, 0, 0.5f));
		Cube("Perfect Cube 4", null, At(30, 8, 0.5f));
	}

	static void Cube (string name, Transform parent, Vector3 position) {
		GameObject cube = World.Visible(name, parent, Vector3.zero);
		cube.transform.position = position;
		cube.tag = "Perfect Cube";
		World.Add<PerfectCube>(cube);
		World.Add<PerfectCubeAnim>(cube);
	}

	// The perfect stride, loose so the manager unlocks it once 3 cubes are collected: a straight line of 4 nodes
	// from 40 to 70 m ahead on the floor (where the player's origin is), so a straight run enters it at node 0.
	static GameObject Stride () {
		GameObject stride = World.Visible("Perfect Stride", null, At(40, 0, 0));
		stride.tag = "Perfect Stride";
		Spline spline = World.Add<Spline>(stride);
		World.Add<SplineMesh>(stride);
		for (int i = 0; i < 4; i++) {
			GameObject node = World.Obj("Stride Node " + i, stride.transform);
			node.transform.position = At(40 + 10 * i, 0, 0);
			spline.splineNodesArray.Add(World.Add<SplineNode>(node));
		}
		PerfectStrideScript script = World.Add<PerfectStrideScript>(stride);
		script.unlockNumber = 3;
		script.frontGate = Child(stride, "Front Gate", At(40, 0, 2));
		script.backGate = Child(stride, "Back Gate", At(70, 0, 2));
		script.godRayOne = Child(stride, "God Ray", At(40, 0, 10));
		script.godRayOne.localScale = new Vector3(2, 20, 2);
		// Nothing calls it: a shard maker kept beside the stride.
		World.Add<StrideShatter>(World.Obj("Stride Shatter", null, At(55, 0, 1)));
		return stride;
	}

	static Transform Child (GameObject parent, string name, Vector3 position) {
		GameObject go = World.Visible(name, parent.transform, Vector3.zero);
		go.transform.position = position;
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return go.transform;
	}

	// Two portals off the straight way: 90 m ahead and 20 m to the left one open only above 15 m/s, with its speed
	// gate; 100 m ahead and 10 m to the right one open once the stride is completed.
	static void Portals (GameObject stride) {
		Teleport speedPortal = Portal("Speed Portal", At(90, -20, 2), "Glitch");
		speedPortal.unlockSpeed = 15;

		GameObject gate = World.Obj("Speed Gate", null, At(86, -20, 5));
		SpeedGateScript speedGate = World.Add<SpeedGateScript>(gate);
		speedGate.speedGoal = 15;
		speedGate.playerSpeed = World.Text("Speed Gate Speed", gate.transform, new Vector3(-1, 0, 0), "").transform;
		speedGate.goalSpeed = World.Text("Speed Gate Goal", gate.transform, new Vector3(1, 0, 0), "").transform;

		Teleport stridePortal = Portal("Stride Portal", At(100, 10, 2), "End");
		stridePortal.stride = stride.transform;

		// Crossing the way at 80 m opens the door beside the stride portal (or it opens by itself after 80 s).
		GameObject door = World.Visible("Door", null, At(100, 14, 2));
		door.transform.rotation = Quaternion.Euler(0, yaw, 0);
		GameObject doorTrigger = Trigger("Door Trigger", At(80, 0, 2), new Vector3(30, 6, 4));
		Sound(doorTrigger, "door", 1.5f);
		DoorTrigger doorScript = World.Add<DoorTrigger>(doorTrigger);
		doorScript.door = door.transform;
		doorScript.targetY = yaw + 90;
		doorScript.time = 2;
	}

	static Teleport Portal (string name, Vector3 position, string level) {
		GameObject go = Trigger(name, position, new Vector3(6, 4, 2));
		Sound(go, "teleport", 1);
		Teleport t = World.Add<Teleport>(go);
		t.levelName = level;
		t.enabledTexture = Tex("portal open");
		t.disabledTexture = Tex("portal locked");
		return t;
	}

	static Texture Tex (string name) {
		Texture t = new Texture();
		t.name = name;
		return t;
	}

	// The screenshot rig behind the spawn: its camera (off until backslash) with the effects it toggles, and its info text.
	static void CaptureRig () {
		GameObject rig = World.Visible("Capture Rig", null, At(-6, 0, 3));
		GameObject cam = World.Obj("Capture Camera", rig.transform);
		World.Add<Camera>(cam);
		World.Add<DitherPost>(cam).ditherMat = World.Blank("Dither");
		World.Add<CameraMotionBlur>(cam);
		CaptureCamera capture = World.Add<CaptureCamera>(rig);
		capture.capCam = cam.transform;
		capture.infoText = World.Text("Capture Info", rig.transform, new Vector3(0, -1, 2), "capture");
		capture.rotAngle = 1;
		capture.rotSpeed = 1;
		capture.scaleAmount = 0.1f;
		capture.fovSpeed = 1.01f;
		capture.moveSpeed = 0.1f;
	}

	// The settings read-outs SettingsDebug fills, on a board 10 m behind the spawn.
	static void Settings () {
		GameObject board = World.Obj("Settings Debug", null, At(-10, 0, 3));
		World.Add<SettingsDebug>(board);
		string[] names = { "temp full screen11", "temp Height Text11", "temp width text11", "fullscreen11", "height11", "width11" };
		for (int i = 0; i < names.Length; i++) World.Text(names[i], board.transform, new Vector3(0, 0.5f * i, 0), "");
	}

	// A spline 15 m to the left of the way, and one follower of each kind on it.
	static void SplineFollowers (Transform board) {
		GameObject path = World.Visible("Prop Spline", null, At(10, -15, 3));
		Spline spline = World.Add<Spline>(path);
		for (int i = 0; i < 4; i++) {
			GameObject node = World.Obj("Prop Node " + i, path.transform);
			node.transform.position = At(10 + 20 * i, -15, 3 + 3 * (i % 2));
			SplineNode n = World.Add<SplineNode>(node);
			n.customValue = i / 3f;
			spline.splineNodesArray.Add(n);
		}

		SplineAnimator animator = World.Add<SplineAnimator>(World.Visible("Spline Animator", null, At(10, -15, 3)));
		animator.spline = spline;
		animator.speed = 0.1f;
		animator.wrapMode = WrapMode.Loop;

		// Keeps to the point of the spline nearest the board, which follows the player.
		SplineAnimatorClosestPoint closest = World.Add<SplineAnimatorClosestPoint>(World.Visible("Spline Closest Point", null, At(10, -15, 3)));
		closest.spline = spline;
		closest.target = board;

		SplineAnimatorCustomValue custom = World.Add<SplineAnimatorCustomValue>(World.Visible("Spline Custom Value", null, At(10, -15, 3)));
		custom.spline = spline;
		custom.speed = 0.1f;
		custom.wrapMode = WrapMode.PingPong;

		// A body pulled towards the spline, 3 m above its middle; no collider, so it touches nothing.
		GameObject body = World.Visible("Spline Gravity Body", null, At(40, -15, 9));
		World.Add<Rigidbody>(body);
		World.Add<SplineGravitySimulator>(body).spline = spline;
	}

	static void Props () {
		// Near the spawn: a blinking hint and a sign that turns to the camera.
		World.Add<FlashText>(World.Text("Skate Hint", null, At(6, -4, 2.5f), "HOLD LEFT AND MOVE THE MOUSE").gameObject).frequency = 0.5f;
		World.Visible("Sign", null, At(12, -6, 3)).AddComponent<TurnToCamera>();

		GameObject windmill = World.Visible("Windmill", null, At(20, -25, 4));
		World.Add<RotateY>(windmill);
		World.Add<Animation>(windmill);

		// Tenticle wriggles a chain of first children down to "joint6".
		GameObject tentacle = World.Visible("Tentacle", null, At(50, 25, 0));
		World.Add<Animation>(tentacle);
		Transform joint = tentacle.transform;
		for (int i = 1; i <= 6; i++) joint = World.Visible("joint" + i, joint, new Vector3(0, 1, 0)).transform;
		World.Add<Tenticle>(tentacle);

		GameObject birdsObject = World.Obj("Birds", null, At(30, -30, 8));
		Sound(birdsObject, "birds", 2);
		PlaySoundRandom birds = World.Add<PlaySoundRandom>(birdsObject);
		birds.minTime = 5;
		birds.maxTime = 15;

		// Trigger volumes across the way: 30 m ahead a music sting, 100 m ahead a sign shown while inside.
		GameObject sting = Trigger("Music Sting", At(30, 0, 2), new Vector3(30, 6, 2));
		Sound(sting, "sting", 3);
		World.Add<MusicStingTrigger>(sting);

		GameObject show = Trigger("Show Sign Trigger", At(100, 0, 2), new Vector3(30, 6, 20));
		World.Add<ShowObjInTrigger>(show).objToShow = World.Text("Hidden Sign", null, At(110, 0, 6), "JUMP").transform;

		// Turns the windmill's and the tentacle's animations off.
		GameObject animOff = Trigger("Animation Off Trigger", At(20, 0, 2), new Vector3(30, 6, 2));
		TurnAnimationOff off = World.Add<TurnAnimationOff>(animOff);
		off.targets = new Transform[] { windmill.transform, tentacle.transform };
		off.on = false;
	}
}
