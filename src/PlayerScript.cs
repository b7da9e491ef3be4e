/*
 * Runs a first-person skater driven by mouse and buttons. Update reads input into shared fields
 * such as the held and down flags, xAxisMove and jumpQueued, and FixedUpdate consumes them on the
 * physics step. FixedUpdate detects ground, aligns the body to the surface, applies skating force,
 * jumps, gravity and down force, and fades the turn-guide and stride indicators. LateUpdate then
 * moves the detached camera rig after all rotations are final. While Rewind is held, the rigidbody
 * is frozen and StartRewind, Rewind, MoveBack and MoveForward walk the transform along the Trail's
 * recorded points. A skate press resumes physics from the current point and cuts off the later
 * trail. Start must run first because every other method reads the transforms and arrays it
 * caches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Needs a rigidbody plus children named "Trail" and "Camera Holder Pitch", and scene objects found
/// by name in Start.
/// </summary>
public class PlayerScript : MonoBehaviour {
	bool isThereWater;
	public bool canSkateBackwards;
	public Transform timer;
	float timerTime;
	/// <summary>
	/// Multiplier for rewind playback speed; Rewind ramps it and keeps it within 18 to 50.
	/// </summary>
	float rewindSpeed = 22.1f;
	public bool dontShatter = true;
	public float gravity = 9.8f;
	/// <summary>
	/// The three most recent surface normals from Align, newest at index 0; index 0 rebuilds
	/// orientation when the skater drops off a wall.
	/// </summary>
	Vector3[] lastGroundNormal;
	RaycastHit groundedRay = new RaycastHit();
	public bool autoJump = true;
	public bool Persist;
	float acceleration;
	public float jumpForce;
	public AnimationCurve accelCurve;
	public bool frozen;
	bool lastGroundState;
	public float lastGroundAngle;
	public bool grounded;
	float groundTime;

	[HideInInspector]
	public float timeNotGrounded;
	[HideInInspector]
	public bool playWaterSplash;
	[HideInInspector]
	public bool playJumpSound;
	[HideInInspector]
	public int groundType;

	public float autoJumpRayLead = 0.5f;
	public float autoJumpRayLength = 0.5f;
	public float autoJumpRaySlope = 80;

	RaycastHit autoJumpRay;
	/// <summary>
	/// Jump sets this to 0.3. Nothing counts it down over time: it returns to 0 only in Land or
	/// after more than 0.1 s of continuous ground contact.
	/// </summary>
	float jumpCoolDown;
	bool jumpButtons;

	public bool predictiveAutoJump;

	/// <summary>
	/// Set in Update only while grounded; Jump clears it on the next physics step whether or not
	/// the jump fires.
	/// </summary>
	bool jumpQueued;

	public float mouseSensitivity = 0.1f;

	[HideInInspector]
	public Quaternion targetCameraRotation = Quaternion.identity;
	/// <summary>
	/// Camera pitch in degrees, accumulated from Mouse Y and clamped to min..max in MoveCamera.
	/// </summary>
	float ytargetRotation = 10;
	public float smoothing = 1.2f;
	public int min = -60;
	public int max = 60;

	[HideInInspector]
	public bool oneReleased;
	public float downForce;
	/// <summary>
	/// Fed to the dither material every frame. MoveBack lowers it and MoveForward raises it, both
	/// within 0.2 to 0.8, and rewind start and resume set it to 0.9.
	/// </summary>
	float amountRewinded = 0.8f;

	public float speedBoost = 20;

	Transform _transform;
	Transform _camera;
	Transform _cameraHolder;
	Transform _cameraYaw;
	Transform _turboPitch;
	bool isLeftMouseDown;
	bool isRightMouseDown;
	bool isLeftMouseHeld;
	bool isRightMouseHeld;
	bool isRewindHeld;
	bool isForwardHeld;
	int lastDirectionHeld;
	/// <summary>
	/// Horizontal direction the skate push would produce, compared with facing to aim the turn
	/// arrow.
	/// </summary>
	Vector3 perfectForward = new Vector3(0,0,0);
	public float averagePerfectTurnAngle;
	Vector3 targetSkateVelocity = Vector3.zero;
	/// <summary>
	/// Set while a perfect stride is active, so the indicator punches its scale only once after the
	/// stride ends.
	/// </summary>
	bool willShatter;
	float cameraHeight;

	public Transform wipeOut; 
	WipeOutBumper wipeOutBumper;

	[HideInInspector] 
	public bool eatingIt;
	/// <summary>
	/// Seconds spent in a wipe-out pose; the marker appears once this passes 0.5.
	/// </summary>
	float ateItTimer;
	bool waterSkip;
	[HideInInspector]
	public bool underWater;

	public Trail _trail;
	/// <summary>
	/// Index of the trail point the transform currently sits on during rewind; trailLength is the
	/// last index at rewind start.
	/// </summary>
	int trailIndex;
	int trailLength;
	/// <summary>
	/// Local offset of the Trail child; subtracting it from a point's position gives the matching
	/// player position.
	/// </summary>
	Vector3 trailOffset;
	/// <summary>
	/// Direction of the last rewind step: -1 back, 1 forward, 0 none. Rewind uses it to decide
	/// whether to speed up.
	/// </summary>
	public int rewind;
	public bool rewinding;

	public float frozenSpeed;
	DitherPost ditherPost;

	Vector3 amountOFrot;
	bool walkMode;

	public Transform perfectTurn;
	float perfectTurnAngle;
	/// <summary>
	/// Shift buffer of ten smoothed turn angles, newest at index 0, filled at the end of each
	/// FixedUpdate.
	/// </summary>
	float[] oldPerfectTurnAngle;
	float perfectTransparency;
	float crosshairTrans = 1;

	CigaretteAnimation cigAnim;
	public Transform perfectCrosshair;
	public Transform perfectTurnObject;
	public List<Transform> arrows = new List<Transform>();
	float arrowEmitTime;

	public Transform leftSide;
	public Transform rightSide;

	public Transform ateIt;
	float tiltAmount;

	public Transform perfectStrideIndicator;
	Color perfectStrideIndicatorBaseColor;
	Color perfectStrideIndicatorWinColor;
	/// <summary>
	/// Countdown for hiding the stride indicator; it is reset to 1 while a stride is active and
	/// drops by 2 per second after.
	/// </summary>
	float fadeSpeed;

	Vector3 lastGroundPostion;

	Transform waterParticleHolder;

	public bool boostEffect;

	public bool boostSound = true;

	float yAxisMove;
	float xAxisMove;

	public Transform aPerfectStrideHasAppeared;

	public void APerfectStrideAppeared()
	{
		StartCoroutine(Appear());
	}

	/// <summary>
	/// Fades the banner in over the first 0.5 s, holds it, fades it out between 6.5 and 7 s, then
	/// hides it. Because the lerp uses deltaTime*2, alpha only approaches full, so the end forces
	/// alpha 0 before disabling.
	/// </summary>
	IEnumerator Appear()
	{
		aPerfectStrideHasAppeared.renderer.material.color = new Color(1,1,1,0);
		aPerfectStrideHasAppeared.renderer.enabled = true;
		float appearTime = 0;
		while (true)
		{
			if (appearTime < 0.5f)
			{
				aPerfectStrideHasAppeared.renderer.material.color = Color.Lerp(aPerfectStrideHasAppeared.renderer.material.color, new Color(1,1,1, 1), Time.deltaTime * 2);
			} else if (appearTime > 6.5f && appearTime < 7)
			{
				aPerfectStrideHasAppeared.renderer.material.color = Color.Lerp(aPerfectStrideHasAppeared.renderer.material.color, new Color(1,1,1, 0), Time.deltaTime * 2);
				
			} else if (appearTime >= 7)
			{
				break;
			}
			
			appearTime += Time.deltaTime;
			yield return null;
		}
		aPerfectStrideHasAppeared.renderer.material.color = new Color(1,1,1,0);
		aPerfectStrideHasAppeared.renderer.enabled = false;
	}

	// Use this for initialization
	void Start () {
		// Water checks in Update only run when some object is tagged Water at start.
		if (GameObject.FindGameObjectWithTag("Water") != null)
		{
			isThereWater = true;
		}
		_transform = transform;
		_cameraHolder = transform.Find("Camera Holder Pitch").transform;
		_cameraYaw = _cameraHolder.Find("Camera Holder").transform;
		_turboPitch = GameObject.Find("Cam Pitch").transform;
		_camera = GameObject.Find("Main Camera").transform;
		_trail = transform.Find("Trail").GetComponent<Trail> ();
		trailOffset = _trail.transform.localPosition;
	
		cameraHeight = _cameraHolder.localPosition.y;
		waterParticleHolder = GameObject.Find("Particle Holder").transform;

		cigAnim = GameObject.Find("CighandHolder").GetComponent<CigaretteAnimation>();
		// Both buffer sizes are fixed here; FixedUpdate's turn smoothing divides by
		// oldPerfectTurnAngle.Length + 1, so changing 10 changes the smoothing.
		oldPerfectTurnAngle = new float[10];
		lastGroundNormal = new Vector3[3];

		ditherPost = _camera.GetComponent<DitherPost>();

		// Detaching the holder stops it inheriting the player's pose; MoveCamera places it every
		// frame instead.
		_cameraHolder.parent = null;

		wipeOutBumper = wipeOut.GetComponent<WipeOutBumper>();

		targetCameraRotation = _transform.rotation;


		perfectTurnObject = GameObject.Find ("Perfect Turn Object").transform;


		perfectStrideIndicator = GameObject.Find("Perfect Stride Indicator").transform;
		perfectStrideIndicator.renderer.enabled = false;

		perfectTurnObject.renderer.material.color = new Color(perfectTurnObject.renderer.material.color.r, perfectTurnObject.renderer.material.color.g, perfectTurnObject.renderer.material.color.b, 0);


		// Hides every child of the timer transform at start.
		foreach(Transform t in timer)
		{

			t.renderer.enabled = false;		
		}
	}

	void MoveCamera () {
		// The rig sits cameraHeight along the player's own up, so it follows the skater onto walls
		// and ramps.
		_cameraHolder.position = _transform.position + _transform.up * cameraHeight;

		yAxisMove = Input.GetAxisRaw("Mouse Y") * mouseSensitivity * Time.timeScale;
		ytargetRotation += -yAxisMove;
		// Pitch is wrapped then clamped. With the defaults, accumulated pitch stays between -60
		// and 60.
		ytargetRotation = ytargetRotation % 360;
		ytargetRotation = Mathf.Clamp(ytargetRotation, min, max);

		_turboPitch.localRotation = Quaternion.Euler(0,0,-tiltAmount);

		// Tilt relaxes toward 0 when no skate button is held, or when the lean is opposite the
		// held side: right held with negative tilt, or left held with positive tilt.
		if (!isLeftMouseHeld && !isRightMouseHeld)
		{
			tiltAmount = Mathf.Lerp(tiltAmount, 0, Time.deltaTime * 2);
		} else if (isRightMouseHeld && tiltAmount < 0)
		{
			tiltAmount = Mathf.Lerp(tiltAmount, 0, Time.deltaTime * 2);
		} else if (isLeftMouseHeld && tiltAmount > 0)
		{
			tiltAmount = Mathf.Lerp(tiltAmount, 0, Time.deltaTime * 2);
		}

		_camera.localRotation = Quaternion.Lerp(_camera.localRotation, Quaternion.Euler(ytargetRotation, 0, 0),Time.deltaTime * 10 / smoothing);
		// Slerp clamps t to 0..1, so the default smoothing of 1.2 makes the holder snap straight
		// to targetCameraRotation.
		_cameraHolder.rotation = Quaternion.Slerp(_cameraHolder.rotation, targetCameraRotation, smoothing);
		// Holding left skate lowers the inner holder from 0.8 up to 0, easing at 14 per second.
		_cameraYaw.localPosition = Vector3.Lerp(_cameraYaw.localPosition, Vector3.up * 0.8f * ((isLeftMouseHeld)?0:1), 14 * Time.deltaTime);
	}


	// Update is called once per frame
	void Update () {
		// Holding W allows backwards skating. The turn snap in Update and the backwards tests in
		// FixedUpdate all read this flag.
		if (Input.GetKey(KeyCode.W))
		{
			canSkateBackwards = true;
		} else {
			canSkateBackwards = false;
		}

		Arrows();

		if (grounded)
		{
			groundTime += Time.deltaTime;
		} else
		{
			groundTime = 0;
		}

		// A short stay on the ground, over 0.1 s, clears the jump cooldown even without Land.
		if (groundTime > 0.1)
		{
			jumpCoolDown = 0;
		}

		// Captured before the overwrite below so the snap-turn check later in Update can spot the
		// frame left skate was first pressed.
		bool prevMouseLeftHeld = isLeftMouseHeld;
		isLeftMouseHeld = Input.GetButton("Left Skate");
		isRightMouseHeld = Input.GetButton("Right Skate");
		isLeftMouseDown = Input.GetButtonDown("Left Skate");
		isRightMouseDown = Input.GetButtonDown("Right Skate");

		if(!frozen)
		{
			// Mouse X always yaws the body. The camera holder only follows while the last ground
			// was nearly flat (under 10°) or, in the air, under 80°, which keeps the view steady
			// on walls.
			_transform.Rotate(0, Input.GetAxisRaw("Mouse X") * mouseSensitivity * Time.timeScale, 0, Space.Self);
			if ((!grounded && lastGroundAngle < 80) || (grounded && lastGroundAngle < 10))
			{
				_cameraHolder.Rotate(_cameraHolder.up, (Input.GetAxisRaw("Mouse X") * mouseSensitivity * 0.97f) * Time.timeScale);
			}
			xAxisMove = Input.GetAxisRaw("Mouse X") * mouseSensitivity * Time.timeScale;
			// Accumulates world-space yaw from mouse input; nothing in this class reads it back.
			amountOFrot += _transform.TransformDirection(new Vector3(0, Input.GetAxisRaw("Mouse X") * mouseSensitivity, 0) * Time.timeScale);
			if (isLeftMouseHeld || isRightMouseHeld)
			{
				tiltAmount = Mathf.Clamp(tiltAmount + Input.GetAxisRaw("Mouse X") * mouseSensitivity * Time.timeScale, -6, 6);
			}
		}

		isRewindHeld = Input.GetButton ("Rewind");
		isForwardHeld = Input.GetButton ("Forward");

		if (!rewinding)
		{
			// Below y = -80, trail recording stops and physics is frozen until the skater comes
			// back above that height.
			if (_transform.position.y < -80)
			{
				_trail.emit = false;
				rigidbody.isKinematic = true;
			} else
			{
				_trail.emit = true;
				rigidbody.isKinematic = false;
			}

		}

		// StartRewind sets frozen, so holding Rewind starts a rewind only once per session.
		if (!frozen && isRewindHeld && Time.timeScale > 0)
		{
			StartRewind();
		}

		if (Input.GetKeyDown(KeyCode.LeftShift))
		{
			walkMode = !walkMode;
		}

		// A jump is only queued from the ground; FixedUpdate performs it.
		if (Input.GetKeyDown (KeyCode.Space) || isRightMouseDown)
		{
			if (grounded)
			{
				jumpQueued = true;
			}
		}
		
		if (!grounded)
		{
			timeNotGrounded+= Time.deltaTime;
		}
		else
		{
			timeNotGrounded = 0;
		}

		bool lastUnderwater = underWater;
		underWater = false;
		//WATER 
		if (isThereWater)
		{
			// Water height is a sum of five sine waves moving with time*4, scaled by 0.45. At x =
			// z = 0 with level time 0, every sine is 0, so h = 0 and the skater counts as
			// underwater below y = -7.
			float t = Time.timeSinceLevelLoad * 4;
			
			Vector3 p = new Vector3(_transform.position.x, 0, _transform.position.z);
			
			float h =  0.5f*Mathf.Sin(0.2f*(p.x + (0.3f * p.z)) + t) + 1.0f*Mathf.Sin(0.1f*p.z + t) + 2.0f*Mathf.Sin(0.05f*p.x + t) + 3.0f*Mathf.Sin(0.025f*(p.z + p.x) + t) + 4.0f*Mathf.Sin(0.0125f*(0.5f * p.x - p.z) + t);
			h*= 0.45f;
			if (_transform.position.y < h - 7)
			{
				underWater = true;
				RenderSettings.fog = true;
				// The splash flag is raised only on the frame the skater enters the water, not
				// while staying under.
				if (!lastUnderwater)
				{
					playWaterSplash = true;
				}
			}
			if (!underWater)
			{
				RenderSettings.fog = false;
			}
		}
	
		ditherPost.ditherMat.SetFloat("_ColorNumber", amountRewinded);

		DebugB();

		//This part makes skier turn the same direction as the mouse on a mouse down during a skate
		//this makes it so that turns feel snappier.
		if (!prevMouseLeftHeld && isLeftMouseHeld && !frozen && !rewinding && Time.timeScale > 0)
		{
			if (rigidbody.velocity.magnitude > 0.3f)
			{
				// A dot below 0.87 means velocity is more than about 30° off facing. With W held,
				// a nearly straight backwards slide (dot at or below -0.87) is left alone.
				// Otherwise, between -0.87 and -0.4 the body turns to face against velocity, and
				// above that it turns to face velocity.
				float dotValue = Vector3.Dot(Vector3.Normalize(_transform.TransformDirection (GetVelocity2D())), _transform.forward);
				print (dotValue);
				if (dotValue < 0.87f && (dotValue > -0.87 || !canSkateBackwards))
				{
					bool skateBackwards = dotValue < -0.4f && canSkateBackwards;
					_transform.rotation = Quaternion.LookRotation (Vector3.Normalize(skateBackwards ? -rigidbody.velocity : rigidbody.velocity), _transform.up);
					print ("back");
				}
			}
		}

		// X gives a forward impulse of speedBoost only below a horizontal speed of 1119 and never
		// during rewind.
		if (Input.GetKeyDown(KeyCode.X) && GetSpeed() < 1119 && !rewinding)
		{
			Boost (speedBoost);
		}

		// The trail records only during normal play, and Rewind drives playback each frame while
		// rewinding.
		if (!rewinding)
		{
			_trail.Update2();
		}

		if (rewinding)
		{
			Rewind();
		}
	}

	void DebugB()
	{
		// While Alpha3 is held, horizontal velocity is zeroed each frame and vertical velocity is
		// kept.
		if (Input.GetKey(KeyCode.Alpha3))
			rigidbody.velocity = new Vector3(0, rigidbody.velocity.y , 0);
	}

	void LateUpdate()
	{	

		if (Time.timeScale > 0)
		{
			// Runs after Update's yaw so the camera targets this frame's final body rotation.
			targetCameraRotation = _transform.rotation;
			MoveCamera();

			// localEulerAngles reports upward pitches as 300 to 360, so only level or downward
			// pitches are copied to the particle holder.
			if (_camera.transform.localEulerAngles.x < 230)
			{
				waterParticleHolder.localEulerAngles = _camera.transform.localEulerAngles;
			}
			Vector3 looker = _transform.position + rigidbody.velocity;
			// The particle parent turns only about the vertical axis, toward the direction of
			// travel.
			looker = new Vector3(looker.x, waterParticleHolder.parent.position.y, looker.z);

			waterParticleHolder.parent.LookAt(looker);
		}
	}

	void FixedUpdate()
	{

		// +1 when left skate is held and the mouse moves right, -1 when it moves left, otherwise
		// 0. The sign is flipped while skating backwards so pushes stay on the correct side.
		int directionHeld = 0;

		if (xAxisMove > 0.01f && isLeftMouseHeld)
		{
			directionHeld++;
		} else if ( xAxisMove < -0.01f && isLeftMouseHeld)
		{
			directionHeld--;
		}

		bool skateBackwards = Vector3.Dot(Vector3.Normalize(_transform.TransformDirection (GetVelocity2D())), _transform.forward) < -0.4f && canSkateBackwards;
		if (skateBackwards && directionHeld != 0)
		{
			directionHeld *= -1;
		}
		lastDirectionHeld = directionHeld;


		bool lastGroundedState = grounded;
		// Casts from one unit above the pivot along the body's down for 1.6, so ground counts
		// within 0.6 below the pivot.
		grounded = Physics.Raycast(_transform.position + _transform.up, -_transform.up, out groundedRay, 1.6f);

		// Leaving a wall without jumping: the body is upright within 70–100° of tilt and contact
		// was just lost. The body is rebuilt from the horizontal part of the last normal, loses
		// its local vertical velocity, and is snapped back over the last contact point, which
		// keeps the skater on the wall edge.
		if (lastGroundedState && !grounded && Vector3.Angle(Vector3.up, _transform.up) > 70 && Vector3.Angle(Vector3.up, _transform.up) < 100 && !rewinding && !jumpQueued && jumpCoolDown <= 0)
		{
			print(lastGroundNormal[0].y);
			Vector3 lgn = new Vector3(lastGroundNormal[0].x, 0, lastGroundNormal[0].z);
			Vector3 lookAt = Vector3.Cross(transform.right, lgn);
			_transform.localRotation = Quaternion.LookRotation(lookAt, lgn);
			lastGroundAngle = 90;
			Vector3 localVel = _transform.InverseTransformDirection(rigidbody.velocity);
			localVel = new Vector3(localVel.x, 0, localVel.z);
			rigidbody.velocity = _transform.TransformDirection(localVel);
			_transform.position = new Vector3(lastGroundPostion.x, _transform.position.y, lastGroundPostion.z);
		}


		//if grounded state changed this frame
		if (grounded != lastGroundState)
		{
			//if true, then call OnLand()
			if (grounded)
			{
				Land();				
			}
			//if just left the ground
			else
			{
				LeaveGround();
			}
		}

		// Align is skipped while LeftShift is held, while a jump is pending, or during rewind.
		if (!Input.GetKey(KeyCode.LeftShift) && !jumpQueued && !rewinding)
		{
			Align();
		}

		if (autoJump)
		{
			AutoJump();
		}

		// Updated after AutoJump, which needs lastGroundState to still mean "grounded last step".
		lastGroundState = grounded;

		if (grounded && jumpCoolDown <= 0)
		{
			lastGroundAngle = Vector3.Angle(Vector3.up, _transform.up);
		}
		if (!grounded)
		{
			// In the air, once the jump inputs have been released, pressing Space or right skate
			// again adds downForce each step. oneReleased is reset by Land and LeaveGround.
			if (!oneReleased)
			{
				if ((isLeftMouseHeld || isRightMouseHeld) && jumpButtons || (!Input.GetKey(KeyCode.Space) && !isRightMouseHeld))
				{
					oneReleased = true;
				}
			}else if ((isLeftMouseHeld && isRightMouseHeld && jumpButtons) || (Input.GetKey(KeyCode.Space) || isRightMouseHeld))
			{
				rigidbody.AddForce(Vector3.down * downForce, ForceMode.Force);
			}

		}

		rigidbody.AddForce(Vector3.down * gravity);

		float smoothedPerfectTurnAngle = 0;
		float perfectTurnAngleSum = 0;
		float scanTurnAngle = 0;
		float newTransparency = perfectTransparency;


		if (isLeftMouseHeld && Time.timeScale > 0)
		{
			rigidbody.drag = 0;
			Vector3 localVel = _transform.InverseTransformDirection(rigidbody.velocity);
			targetSkateVelocity = (new Vector3(directionHeld, 0, 0));

			// Push strength comes from accelCurve at forward speed / 100. For example, 50 units/s
			// forward samples the curve at 0.5.
			acceleration = accelCurve.Evaluate(Mathf.Abs(localVel.z) / 100);
			targetSkateVelocity *= acceleration;

			Vector3 nextForward = _transform.TransformDirection(targetSkateVelocity);
		
			// On a wall (last ground angle over 89°), a push that would point more than 0.4 upward
			// is flattened to horizontal.
			if (nextForward.y > 0.4f && lastGroundAngle > 89)
			{
				nextForward.y = 0;
				targetSkateVelocity = _transform.InverseTransformDirection( nextForward);
				targetSkateVelocity.z = 0;
			}
			
			// Caps lateral speed. With acceleration 2, local x 1.5 and push 2, the sum 3.5 exceeds
			// 2, so the push becomes 2 - 1.5 = 0.5 and the result is exactly 2. If local x is
			// already 3, the push clamps to 0.
			if (localVel.x + targetSkateVelocity.x > acceleration && targetSkateVelocity.x > 0)
			{
				targetSkateVelocity.x -= localVel.x;
				targetSkateVelocity.x = Mathf.Clamp(targetSkateVelocity.x, 0, acceleration);
			} else if (localVel.x + targetSkateVelocity.x < -acceleration && targetSkateVelocity.x < 0)
			{
				targetSkateVelocity.x -= localVel.x;
				targetSkateVelocity.x = Mathf.Clamp(targetSkateVelocity.x, -acceleration, 0);
			}

			Vector3 localVelCurrent2D = _transform.InverseTransformDirection(rigidbody.velocity);
			localVelCurrent2D = _transform.TransformDirection(localVelCurrent2D.x, 0, localVelCurrent2D.z);
			// Adds the local push vector to the current horizontal velocity re-expressed in world
			// space.
			perfectForward = targetSkateVelocity + localVelCurrent2D;

			averagePerfectTurnAngle = 0;
			float turnLeft = 0;
			uint turnLeftTimes = 0;
			float turnRight = 0;
			uint turnRightTimes = 0;
			// Splits the history into positive and negative sums and counts. Zero entries count
			// toward neither.
			for (int i = 0; i < oldPerfectTurnAngle.Length; i++)
			{
				if (oldPerfectTurnAngle[i] > 0)
				{
					turnRight += oldPerfectTurnAngle[i];
					turnRightTimes++;
				} else if  (oldPerfectTurnAngle[i] < 0) 
				{
					turnLeft += oldPerfectTurnAngle[i];
					turnLeftTimes++;
				}
				perfectTurnAngleSum += oldPerfectTurnAngle[i];

			}
			uint averageTurnTimes = 0;
			if (Mathf.Abs(turnRight) > Mathf.Abs(turnLeft))
			{
				averagePerfectTurnAngle = turnRight;
				averageTurnTimes = turnRightTimes;
			} else
			{
				averagePerfectTurnAngle = turnLeft;
				averageTurnTimes = turnLeftTimes;
			}
			// The side matching the held direction gets full weight and the other 0.3. For
			// example, right 20, left -10, direction +1 gives 20 - 3 = 17.
			averagePerfectTurnAngle = turnRight * ((directionHeld > 0)?1:0.3f) + turnLeft * ((directionHeld < 0)?1:0.3f);

			averageTurnTimes = turnLeftTimes + turnRightTimes; 
			if (directionHeld == 0)
			{
				averagePerfectTurnAngle = perfectTurnAngleSum;
			}

			bool skatingBackwards = Vector3.Dot(localVelCurrent2D, _transform.forward) < 0 && canSkateBackwards;
			scanTurnAngle = AngleSigned(skatingBackwards ? -_transform.forward : _transform.forward, perfectForward, _transform.up);
			// The newest sample is this step's signed angle plus the weighted history, divided by
			// 11, and it is stored into the buffer after the loops below.
			smoothedPerfectTurnAngle = (scanTurnAngle + averagePerfectTurnAngle) / (oldPerfectTurnAngle.Length + 1);

			// Mean of the nonzero history clamped to ±35°. With no nonzero samples the count is 0,
			// so the result is replaced by 0.
			perfectTurnAngle = Mathf.Clamp(averagePerfectTurnAngle/ averageTurnTimes, -35, 35);
			if (averageTurnTimes == 0)
			{
				perfectTurnAngle = 0;
			}
			// A tiny angle on the side opposite the held direction becomes ±0.05 so the arrow
			// points toward the held side.
			if (perfectTurnAngle < 0.5 && directionHeld < 0 && perfectTurnAngle > 0)
			{
				perfectTurnAngle = -0.05f;
			} else if (perfectTurnAngle > -0.5 && directionHeld > 0 && perfectTurnAngle < 0)
			{
				perfectTurnAngle = 0.05f;
			}

			perfectTurn.localRotation = Quaternion.Slerp(perfectTurn.localRotation, Quaternion.AngleAxis(perfectTurnAngle, Vector3.up), 0.5f);

			newTransparency = 1;

			// The push is applied as an instant velocity change in the body's local frame.
			rigidbody.AddRelativeForce(targetSkateVelocity, ForceMode.VelocityChange);

		}  else
		{
			perfectTurnAngle = 0;
			newTransparency = 0;
		}
		if (Time.timeScale <= 0)
		{
			perfectTransparency = 0;
		}
		// Fades at 7 per second (Time.deltaTime in FixedUpdate is the fixed step) toward full
		// while skating, and toward zero during the cigarette animation or rewind.
		perfectTransparency = Mathf.Lerp(perfectTransparency, newTransparency * ((cigAnim.inProgress)?0:1) * ((rewinding)?0:1), 7 * Time.deltaTime);
		crosshairTrans = Mathf.Lerp(crosshairTrans, ((cigAnim.inProgress)?0f:1f) * ((rewinding)?0:1), 7 * Time.deltaTime);

		foreach (Transform arrow in perfectTurn)
		{
			arrow.renderer.material.color = new Color(arrow.renderer.material.color.r, arrow.renderer.material.color.g, arrow.renderer.material.color.b, perfectTransparency);
			// Renderers at or below alpha 0.03 are disabled rather than drawn transparent.
			if (arrow.renderer.material.color.a <= 0.03)
			{
				arrow.renderer.enabled = false;
			} else
			{
				arrow.renderer.enabled = true;
			}
		}

		foreach (Transform arrow in arrows)
		{
			arrow.renderer.material.color = new Color(arrow.renderer.material.color.r, arrow.renderer.material.color.g, arrow.renderer.material.color.b, perfectTransparency);
			if (arrow.renderer.material.color.a <= 0.03)
			{
				arrow.renderer.enabled = false;
			} else
			{
				arrow.renderer.enabled = true;
			}
		}

		if (RM.PSC != null)
		{
			if (RM.PSC.activePerfectStride != null)
			{
				fadeSpeed = 1;
				perfectStrideIndicator.renderer.enabled = true;
				// While RM.PSC has an active stride, its completetionPercent drives the
				// indicator's cutoff.
				perfectStrideIndicator.renderer.materials[0].SetFloat("_Cutoff", RM.PSC.activePerfectStride.GetComponent<PerfectStrideScript>().completetionPercent);
				willShatter = true;
			} else
			{
				// After the stride ends, the indicator shatters when dontShatter is false; here
				// fadeSpeed becomes 0, so the indicator hides in the same step. Otherwise it
				// punches its scale once and hides after 0.5 s.
				if (perfectStrideIndicator.renderer.enabled && dontShatter == false)
				{
					ShatterParams shatter = new ShatterParams();
					shatter.useFacesForForce = true;
					shatter.force = 3.5f;
					shatter.gravityForce = -5.1f;
					shatter.inLocalSpace = true;
					shatter.doPulse = true;
					Shatter.CreateShatter(perfectStrideIndicator, _trail.gameObject.renderer.material, shatter);
					fadeSpeed = 0;
				} else
				{
					if (willShatter && dontShatter == true)
					{
						iTween.PunchScale(perfectStrideIndicator.gameObject, new Vector3(0.6f, 0.6f, 0.6f), 0.6f);

						willShatter = false;
					}
					perfectStrideIndicator.renderer.materials[0].SetFloat("_Cutoff", 1);
				}
				fadeSpeed -= (Time.fixedDeltaTime * 2);
				if (fadeSpeed < 0) 
				{
					perfectStrideIndicator.renderer.enabled = false;
				}
			}
		} else
		{
			perfectStrideIndicator.renderer.enabled = false;
		}	
		// Children of the crosshair that have a renderer receive crosshairTrans as alpha.
		if (cigAnim.inProgress)
		{
			foreach (Transform a in perfectCrosshair)
			{
				if (a.renderer)
				{
					a.renderer.material.color = new Color(a.renderer.material.color.r, a.renderer.material.color.g, a.renderer.material.color.b, crosshairTrans);
				}
			}
		} else
		{
			foreach (Transform a in perfectCrosshair)
			{
				if (a.renderer)
				{
					a.renderer.material.color = new Color(a.renderer.material.color.r, a.renderer.material.color.g, a.renderer.material.color.b, crosshairTrans);
				}
			}
		}

		// Shifts the history one slot toward older before storing the newest value, dropping the
		// oldest.
		for (int i = oldPerfectTurnAngle.Length - 1; i > 0; i--)
		{
			oldPerfectTurnAngle[i] = oldPerfectTurnAngle[i - 1];
		}

		oldPerfectTurnAngle[0] = smoothedPerfectTurnAngle;

		// Runs after Align and AutoJump so a queued jump uses this step's orientation.
		if (jumpQueued)
		{
			Jump();
		}

		float angleBetweenRampAndPlayer = Vector3.Angle(Vector3.up, _transform.up);
		bool didHitCollider = Physics.Raycast(_transform.position + (_transform.up / 2), Vector3.down, out autoJumpRay, 0.55f);

		// Wipe-out pose: airborne, not exactly upright, and either off the 90° wall attitude by
		// more than 0.5° or with a collider within 0.55 below mid-body. Being underwater also
		// counts, and nothing counts during rewind.
		if (((angleBetweenRampAndPlayer >= 90.5f || angleBetweenRampAndPlayer <= 89.5f || didHitCollider) && grounded == false && angleBetweenRampAndPlayer != 0 || underWater) && !rewinding)
		{
			if (!ateIt.renderer.enabled)
			{
				ateItTimer += Time.deltaTime;
				// The marker appears only after 0.5 s in that pose, then pulses in scale and
				// rotation on a looping tween.
				if (ateItTimer > 0.5f)
				{
					eatingIt = true;
					ateIt.renderer.enabled = true;

					iTween.ScaleAdd(ateIt.gameObject, iTween.Hash(
						"amount", new Vector3(-0.3f, -0.3f, -0.3f),
						"time", 0.7f,
						"looptype", iTween.LoopType.pingPong, 
						"easetype", iTween.EaseType.easeInOutSine));
					iTween.RotateAdd(ateIt.gameObject, iTween.Hash(
						"amount", new Vector3(4f,10f,10f), 
						"time", 0.7f,
						"looptype", iTween.LoopType.pingPong,
						"easetype", iTween.EaseType.easeInOutSine));

				}
			}
		} else
		{	
			// The marker clears on landing; the timer resets on the next step, once the marker is
			// hidden.
			if (grounded == true && ateIt.renderer.enabled)
			{
				eatingIt = false;

				ateIt.renderer.enabled = false;
			} else
			{
				ateItTimer = 0;
			}
		}
			
	}

	float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
	{
		// Signed degrees from v1 to v2 about axis n. With v1 forward, v2 right and n up, the cross
		// product is up, so atan2(1, 0) gives +90.
		return Mathf.Atan2(Vector3.Dot(n, Vector3.Cross(v1, v2)), Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
	}

	void Jump()
	{
		// The 0.3 s cooldown blocks AutoJump, Align's stick force and ramp velocity rewrite until
		// Land clears it. Setting lastGroundAngle to 0 makes airborne Align level the body.
		if (jumpCoolDown <= 0)
		{

			rigidbody.AddForce(_transform.up * jumpForce, ForceMode.Impulse);
			grounded = false;
			jumpCoolDown = 0.3f;
			lastGroundAngle = 0;
			jumpQueued = false;
			playJumpSound = true;

		}
		jumpQueued = false;
	}
	void Align()
	{
		if (grounded)
		{
			// The body follows the surface only if the normal is within 45° of current up and the
			// surface is tagged Ramp or steeper than 80°.
			if (Vector3.Angle (groundedRay.normal, _transform.up) < 45 && (groundedRay.transform.tag == "Ramp" || Vector3.Angle (groundedRay.normal, Vector3.up) > 80)) {
				Vector3 localVel = _transform.InverseTransformDirection (rigidbody.velocity);
				Vector3 lookAt = Vector3.Cross (transform.right, groundedRay.normal);
				_transform.localRotation = Quaternion.LookRotation (lookAt, groundedRay.normal);


				if (groundedRay.transform.tag == "Ramp" && !frozen && !jumpQueued && jumpCoolDown <= 0) {
					// On ramps, world velocity is removed and the old local velocity reapplied in
					// the new orientation, so speed carries along the new surface.
					rigidbody.AddForce(-rigidbody.velocity, ForceMode.VelocityChange);
					rigidbody.AddRelativeForce(localVel, ForceMode.VelocityChange);
				}

				for (int i = lastGroundNormal.Length - 1; i > 0; i--)
				{
					lastGroundNormal[i] = lastGroundNormal[i-1];
				}
				lastGroundNormal[0] = groundedRay.normal;
				lastGroundPostion = groundedRay.point;

				RaycastHit ray;
				if (!Physics.Raycast(_transform.position + _transform.up / 20 + (rigidbody.velocity * Time.deltaTime), -_transform.up, out ray,1.2f))
				{
					ray = groundedRay;
				}
				ray = groundedRay;
				
				// Stick impulse is -3.8*(dot - 1.98)², clamped to -6.2..-0.5, pushing into the
				// surface. Flat (dot 1) gives about -3.65, and a vertical wall (dot 0) gives
				// -14.9, clamped to -6.2.
				float check = Vector3.Dot(ray.normal, Vector3.up);
				float force = Mathf.Clamp(Mathf.Pow(check - 1.98f,2) * -3.8f, -6.2f, -0.5f);
				if (!jumpQueued && jumpCoolDown <= 0 )
				{
					rigidbody.AddForce(ray.normal * force, ForceMode.Impulse);
				}
			}
			else if(groundedRay.transform.tag != "Ramp")
			{
				// Other surfaces, such as untagged ground too far from current up, level the body
				// to world up.
				Vector3 lookAt = Vector3.Cross(transform.right, Vector3.up);
				_transform.localRotation = Quaternion.LookRotation(lookAt, Vector3.up);
			}
		} else
		{
			// In the air, the body is levelled only if the last ground was under 80°, so wall
			// leaps keep their tilt.
			if (lastGroundAngle < 80)
			{
				Vector3 lookAt = Vector3.Cross(transform.right, Vector3.up);
				_transform.localRotation = Quaternion.LookRotation(lookAt, Vector3.up);
				Debug.DrawRay(groundedRay.point, groundedRay.normal, Color.yellow, 100);
			}
		}
	}
	void AutoJump()
	{
		if (autoJump && jumpCoolDown <= 0 && !frozen)
		{
			if (grounded && predictiveAutoJump)
			{
			
				if (!Physics.Raycast(_transform.position, _transform.forward, 1))
				{
					// Predictive mode jumps when nothing lies within 1 unit ahead and no ground
					// lies within 2.2 below a point shifted ahead by forward speed × 0.04. At 25
					// units/s that point is 1 unit ahead.
					if (!Physics.Raycast(_transform.position + _transform.up + _transform.forward * (_transform.InverseTransformDirection(rigidbody.velocity).z * 0.04f), Vector3.down, out autoJumpRay, 2.2f))
					{
						Jump();
					}
				}
			} else if (!grounded && lastGroundState == true && lastGroundAngle < 80)
			{

				// Reactive mode runs on the step contact was lost. It casts down from a point
				// autoJumpRayLead along velocity, and jumps when nothing is hit or the hit surface
				// is steeper than autoJumpRaySlope.
				bool didAutoJumpRayHit = Physics.Raycast(_transform.position + (_transform.up / 10) + (rigidbody.velocity.normalized * autoJumpRayLead), -_transform.up, out autoJumpRay, 0.1f + autoJumpRayLength);

				if (didAutoJumpRayHit == false)
				{
					Jump();
				} else
				{
					if (Vector3.Angle(autoJumpRay.normal, Vector3.up) > autoJumpRaySlope)
					{
						Jump ();
					}

				}
			}
		}
	}
	void StartRewind () {
		frozen = true;
		rigidbody.isKinematic = true;
		// Playback starts at the newest trail point; trailLength remembers that index for the
		// later trim.
		trailLength = _trail.points.Count - 1;
		trailIndex = trailLength;
		_trail.emit = false;

		eatingIt = false;
		ateIt.renderer.enabled = false;
		rewinding = true;
		amountRewinded = 0.9f;
	}
	void Rewind () {
		if (rewind == -1 && isRewindHeld ||  rewind == 1 && isForwardHeld)
		{
			// Holding the same direction as the last step speeds playback up by 20 per second.
			// Anything else slows it by 40 per second, within 18 to 50.
			rewindSpeed = Mathf.Clamp(rewindSpeed + (20.0f * Time.deltaTime), 18.0f, 50);

		} else
		{
			rewindSpeed = Mathf.Clamp(rewindSpeed - (40.0f * Time.deltaTime), 18.0f, 50);
		}
		// Cleared before moving so MoveBack or MoveForward can record which way this frame
		// stepped.
		rewind = 0;
		if (isRewindHeld)
		{
			if (Time.timeScale > 0)
			{
				rewind = 0;
				MoveBack();
			}
		} else if (isForwardHeld)
		{
			if (Time.timeScale > 0)
			{
				rewind = 0;
				MoveForward();
			}
		}
		// A skate press resumes physics with the velocity stored at the current point.
		if (isLeftMouseDown || isRightMouseDown)
		{
			rewind = 0;
			frozen = false;
			rewinding = false;
			rigidbody.isKinematic = false;
			if (_trail.points.Count > 0)
			{
				rigidbody.velocity = _trail.points[trailIndex].velocity;
			}

			_trail.emit = true;

			RM.S.PlayShatter();

			if (_trail.points.Count > 0)
			{
				List<Point> shatterPoints = new List<Point>();
				// Points from trailIndex to the end become a shatter piece and are removed. With
				// trailLength 99 and index 60, points 60 through 99 (40 points) go.
				for (int i = trailIndex; i < _trail.points.Count; i++)
				{
					shatterPoints.Add(_trail.points[i]);
				}
				_trail.MakeShatterPart(shatterPoints);
				_trail.points.RemoveRange(trailIndex, (trailLength - trailIndex)+ 1);
			}

			if (Physics.Raycast(_transform.position + _transform.up, -_transform.up, out groundedRay, 2.5f))
			{
				print(Vector3.Angle(groundedRay.normal, _transform.up));
				if (Vector3.Angle(groundedRay.normal,_transform.up) < 45)
				{
					// If a ramp or steep surface within 45° lies under the body, a -10 impulse
					// along its normal presses the skater onto it.
					if (groundedRay.transform.tag == "Ramp" || Vector3.Angle(groundedRay.normal, Vector3.up) > 80)
					{
						rigidbody.AddForce(groundedRay.normal * -10, ForceMode.Impulse);
						print ("holding on");
					}
				}

			}

			amountRewinded = 0.9f;
			_trail.Update2();
		}
	}

	void MoveBack () {
		if (_trail.points.Count > 1 && trailIndex > 0)
		{
			Vector3 direction =  _trail.points[trailIndex - 1].position - trailOffset - _transform.position;
			direction = direction.normalized;
			Vector3 previous = _transform.position;		
			// Speed is rewindSpeed × (sum of both points' speeds) / 35. With rewindSpeed 20 and
			// both points at 17.5, that is 20 units/s.
			_transform.position += (direction * rewindSpeed * ((_trail.points[trailIndex].velocity.magnitude + _trail.points[trailIndex - 1].velocity.magnitude)/35)) * Time.deltaTime;
		
		
			// A dot at or below 0 means the step reached or passed the target point, so the
			// transform snaps to it and the index advances.
			float sameSide = Vector3.Dot(previous - (_trail.points[trailIndex-1].position - trailOffset), _transform.position - (_trail.points[trailIndex-1].position - trailOffset));
			if (sameSide <= 0)
			{
				_transform.position = _trail.points[trailIndex-1].position - trailOffset;
				trailIndex--;
			}
			amountRewinded = Mathf.Clamp(amountRewinded - 0.01f,0.2f , 0.8f);
			rewind = -1;

			if (trailIndex < 0)
			{
				trailIndex = 0;
			}

			// Pose and lastGroundAngle come from the current point; frozenSpeed is its horizontal
			// local speed.
			Point p = _trail.points[trailIndex];
			_transform.rotation = p.rotation;
			lastGroundAngle = p.lastGroundAngle;

			Vector3 velocity = _trail.points[trailIndex].velocity;
			Vector3 localVelocity = _transform.InverseTransformDirection(velocity);
			localVelocity.y = 0;
			frozenSpeed = Mathf.Abs(localVelocity.magnitude);



		}
	}
	void MoveForward () {
		print ("trail length" + _trail.points.Count + " : tailIndex = " + trailIndex);
		if (_trail.points.Count > 1 && trailIndex < _trail.points.Count - 1)
		{
			// Mirrors MoveBack toward the next point, stopping at the last index.
			Vector3 direction =  _trail.points[trailIndex + 1].position - trailOffset - _transform.position;
			direction =	direction.normalized;
			Vector3 previous = _transform.position;		
			_transform.position += (direction * rewindSpeed * ((_trail.points[trailIndex].velocity.magnitude + _trail.points[trailIndex + 1].velocity.magnitude)/35)) * Time.deltaTime;			
			float sameSide = Vector3.Dot(previous - (_trail.points[trailIndex+1].position - trailOffset), _transform.position - (_trail.points[trailIndex+1].position - trailOffset));
			if (sameSide <= 0)
			{
				_transform.position = _trail.points[trailIndex+1].position - trailOffset;
				trailIndex++;
			}
			amountRewinded = Mathf.Clamp(amountRewinded + 0.01f,0.2f , 0.8f);
			rewind = 1;

			if (trailIndex > trailLength)
			{
				trailIndex = trailLength;
			}

			Point p = _trail.points[trailIndex];
			_transform.rotation = p.rotation;
			lastGroundAngle = p.lastGroundAngle;

			Vector3 velocity = _trail.points[trailIndex].velocity;
			Vector3 localVelocity = _transform.InverseTransformDirection(velocity);
			localVelocity.y = 0;
			frozenSpeed = Mathf.Abs(localVelocity.magnitude);
		}
	}

	void Land()
	{
		oneReleased = false;
		// The camera animation plays on each landing, and clearing the cooldown re-enables auto
		// jump and surface sticking.
		_cameraYaw.animation.Play();
		jumpCoolDown = 0;
	}

	void LeaveGround()
	{
		oneReleased = false;
	}

	public float GetSpeed()
	{
		// Horizontal speed in the body's frame, ignoring motion along its up axis.
		Vector3 localVel =_transform.InverseTransformDirection(rigidbody.velocity);
		localVel.y = 0;
		return localVel.magnitude;
	}

	public Vector3 GetVelocity()
	{
		return _transform.InverseTransformDirection(rigidbody.velocity);
	}

	public Vector3 GetVelocity2D()
	{
		// Velocity under 0.001 returns the zero vector.
		if (rigidbody.velocity.magnitude < 0.001f)
		{
			return new Vector3(0,0,0);
		}
		Vector3 localVel =_transform.InverseTransformDirection(rigidbody.velocity);
		localVel = new Vector3(localVel.x, 0 , localVel.z);
		return localVel;
	}

	public void Boost (float boostSpeedInput, bool overrided = false) {
		print (Time.timeScale);
		// The overrided flag lets callers boost while time is paused.
		if (Time.timeScale > 0 || overrided)
		{
			rigidbody.AddForce(_transform.forward * boostSpeedInput, ForceMode.Impulse);
			boostEffect = true;
			boostSound = true;
		}
	}

	void Arrows()
	{
		// turnSide is +1 when the turn object lies to the crosshair's right, otherwise -1. The
		// object eases toward a 90° yaw on that side.
		float turnSide = Vector3.Dot(Vector3.Normalize(perfectTurnObject.position - perfectCrosshair.position),perfectCrosshair.right) > 0 ? 1 : -1;


		bool rightDirection = turnSide * 90 > 0;

		perfectTurnObject.localRotation = Quaternion.Slerp(perfectTurnObject.localRotation, Quaternion.Euler(perfectTurnObject.localEulerAngles.x, turnSide * 90, perfectTurnObject.localEulerAngles.z), Time.deltaTime * 20);

		arrowEmitTime -= Time.deltaTime;
		if (arrowEmitTime < 0)
		{
			// While a skate button is held, a new arrow spawns at the crosshair every 0.4 s,
			// starting transparent; FixedUpdate sets its alpha.
			if (isLeftMouseHeld || isRightMouseHeld)
			{
				GameObject go = Instantiate(Resources.Load("Arrow"), perfectCrosshair.position, Quaternion.identity) as GameObject;
				Transform arrow = go.transform;
				arrow.renderer.material.color = new Color(arrow.renderer.material.color.r, arrow.renderer.material.color.g, arrow.renderer.material.color.b, 0);
				arrows.Add(arrow);
				arrow.parent = perfectTurnObject.parent.parent;
				arrowEmitTime = 0.4f;
				iTween.PunchScale(arrow.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.3f);
				if (Time.timeScale > 0)
				{	
					iTween.FadeFrom(rightDirection ? rightSide.gameObject : leftSide.gameObject, 0, 0.25f);
				}
			}
		}

		float distBetweenCrosshairAndPerfectTurnObject = Vector3.Distance(perfectCrosshair.position, perfectTurnObject.position);
		for (int i = 0; i < arrows.Count;i++)
		{
			Transform arrow = arrows[i];
			// Each arrow aims past the turn object and drifts 0.2 units per second.
			arrow.transform.LookAt(perfectTurnObject.position + Vector3.Normalize(perfectTurnObject.position - perfectCrosshair.position), perfectCrosshair.up);
			arrow.position += (arrow.forward/5) * Time.deltaTime;
			// An arrow farther from the crosshair than the turn object is destroyed and the object
			// punches. i-- keeps the loop from skipping the next arrow.
			if (Vector3.Distance(arrow.position, perfectCrosshair.position) > distBetweenCrosshairAndPerfectTurnObject)
			{
				iTween.PunchScale(perfectTurnObject.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.3f);
				arrows.Remove(arrow);
				Destroy(arrow.gameObject);
				i--;
			}
		}
	}
}
