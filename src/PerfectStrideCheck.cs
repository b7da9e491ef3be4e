/*
 * Follows a run along one perfect stride spline at a time. When no stride is active, it picks one
 * whose start lies within tolerence of RM.PP. When one is active, it reports progress, finishes
 * and shatters the stride near its end, or drops it once RM.PP strays too far.
 */
using UnityEngine;

public class PerfectStrideCheck : MonoBehaviour {
	
	[HideInInspector]
	public GameObject activePerfectStride;
	private PerfectStrideManager perfectStrideManager;
	
	public float tolerence = 2;
	
	void Start() { 
		RM.SetPerfectStrideCheck(this);  
		perfectStrideManager = gameObject.GetComponent<PerfectStrideManager>();
	}
	
	void Update ()
	{
		if(activePerfectStride != null)
		{
			Spline spline = activePerfectStride.GetComponent<Spline>();
			
			// Samples the spline near a point 4 units ahead along the RM.PR velocity direction,
			// then clamps the parameter to 0..1.
			float param = SplineUtilities.SplineUtils.WrapValue(spline.GetClosestPointParam(RM.PP + RM.PR.velocity.normalized * 4, 1, 0, 1, 0.01f), 0f, 1f, 
				WrapMode.Clamp);
			
			activePerfectStride.GetComponent<PerfectStrideScript>().completetionPercent = 1 - param;
			
			// Reaching 0.99 along the spline counts as finished.
			if(param >= 0.99)
			{
				RM.P.dontShatter = true;
				activePerfectStride.GetComponent<PerfectStrideScript>().End();
				ShatterParams shatterParams = new ShatterParams();
				shatterParams.createUvs = true;
				shatterParams.createNormals = true;
				shatterParams.doPulse = true;
				shatterParams.useFrustumCulling = true;
				Shatter.CreateShatter(activePerfectStride.transform, GameObject.Find("Trail").GetComponent<Trail>().material, shatterParams);
				activePerfectStride.SetActive(false);
				activePerfectStride = null;
				RM.S.PlayStrideComplete();
			}
			else
			{
				Vector3 pos = spline.GetPositionOnSpline(param);
				// With the default tolerence of 2, straying more than 6 units from the spline
				// point abandons the run; the stride object stays active, so the run can be
				// retried.
				if(Vector3.Distance(pos, RM.PP) > tolerence*3)
				{
					activePerfectStride.GetComponent<PerfectStrideScript>().completetionPercent = 1;
					activePerfectStride = null;
					RM.P.dontShatter = false;
					RM.S.PlayShatter();
				}
			}
		}
		else
		{
			foreach(GameObject stride in perfectStrideManager.allPerfectStrides)
			{
				if(stride.activeInHierarchy)
				{
					// If several starts are in range, the last one in the list is chosen.
					if(Vector3.Distance(stride.GetComponent<PerfectStrideScript>().startPos, RM.PP) < tolerence )
					{
						activePerfectStride = stride;
					}
				}
			}
		}
		
	}
}
