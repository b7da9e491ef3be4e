/*
 * Shows a speed as digit meshes, then tints and punches them by its trend. The speed comes from
 * RM.PR.velocity in RM.PT's local frame, ignoring local y. Update splits it into one decimal digit
 * per numberTransforms entry and compares it through GetSpeedDelta against oldPlayerSpeeds before
 * updating that history.
 */
using UnityEngine;

public class UIScript : MonoBehaviour {

	public Transform _cameraTransform;
	Camera _camera;
	
	public Mesh[] numberMeshes;
	public Transform[] numberTransforms;
	
	float[] oldPlayerSpeeds;
	
	int[] lastPlayerSpeed;
	
	public float turboPulseGainAmount;
	public float turboPulseGainPercent;

	float maxWidthOfNumberMesh = -1;
	
	void Start(){
		oldPlayerSpeeds = new float[40];
		
		lastPlayerSpeed = new int[numberTransforms.Length];

		foreach(Mesh mesh in numberMeshes)
		{
			float widest = -1;
			foreach(Vector3 vertex in mesh.vertices)
			{
				if(Mathf.Abs(vertex.x) > widest || widest < 0)
				{
					widest = Mathf.Abs(vertex.x);
				}
			}
			if(widest > maxWidthOfNumberMesh || maxWidthOfNumberMesh < 0)
			{
				maxWidthOfNumberMesh = widest;
			}
		}
	}
	
	void Update(){
		
		Vector3 vel = RM.PT.InverseTransformDirection(RM.PR.velocity);
		vel.y = 0;
		float speed = RM.P.rewinding ? RM.P.frozenSpeed : Mathf.Abs(vel.magnitude);

		int[] speeds = new int[numberTransforms.Length];
		float averageSpeedsAndCurrentSpeed = GetSpeedDelta(speed);
		for(int i=0; i<numberTransforms.Length; i++)
		{
			// Example: with three transforms and speed 57.8, the integer 57 yields digits 0, 5, 7;
			// numberMeshes is indexed by digit value.
			speeds[i] = ((int)speed/((int)Mathf.Pow(10, numberTransforms.Length-i-1)))%10;
		}
		
		bool left = false;
		for(int i=0; i<numberTransforms.Length; i++)
		{
			// left turns true at the first nonzero digit, so leading zeros never punch.
			if(speeds[i] != 0)
			{
				left = true;
			}
			numberTransforms[i].GetComponent<MeshFilter>().mesh = numberMeshes[speeds[i]];
			bool punch = false;
			if(left && speeds[i] != lastPlayerSpeed[i] && averageSpeedsAndCurrentSpeed > 0)
			{
				punch = true;
			}

			if(punch)
			{
				iTween.PunchScale(numberTransforms[i].gameObject, Vector3.one, 0.2f);
			}
			Material mat = numberTransforms[i].GetComponent<MeshRenderer>().material;
			// A rising trend adds to green, a falling one to red, and alpha follows
			// Time.timeScale.
			mat.color = new Color((averageSpeedsAndCurrentSpeed < 0 ? Mathf.Abs(averageSpeedsAndCurrentSpeed) : 0)+1, (averageSpeedsAndCurrentSpeed > 0 ? averageSpeedsAndCurrentSpeed : 0)+1, 1, Time.timeScale);
		}

		for(int i=0; i<lastPlayerSpeed.Length; i++)
		{
			lastPlayerSpeed[i] = speeds[i];
		}

		for(int i=0; i<oldPlayerSpeeds.Length-1; i++)
		{
			// Each slot blends its successor at weight 10 with the new speed at weight 1, so lower
			// slots are smoothed more.
			oldPlayerSpeeds[i] = (oldPlayerSpeeds[i+1]*10 + speed)/11;
		}
		oldPlayerSpeeds[oldPlayerSpeeds.Length-1] = speed;
	}

	float GetSpeedDelta(float newPlayerSpeed)
	{
		float totalAvg = 0;
		for(int i=0; i<oldPlayerSpeeds.Length-1; i++)
		{
			// The sum telescopes to the newest entry minus the oldest, so with the next term the
			// result is newPlayerSpeed minus oldPlayerSpeeds[0].
			totalAvg+=oldPlayerSpeeds[i+1]-oldPlayerSpeeds[i];
		}

		totalAvg+=(newPlayerSpeed - oldPlayerSpeeds[oldPlayerSpeeds.Length-1]);

		return totalAvg;
	}
}
