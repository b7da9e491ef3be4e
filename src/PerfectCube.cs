/*
 * A collectible cube whose collected state persists in PlayerPrefs under "Tri" plus the object's
 * name. Each pickup is reported to the manager and, if the cube has one, to its zone. Initialize
 * must run first: it caches the position, restores the saved state and reports cubes that were
 * already collected.
 */
using UnityEngine;

public class PerfectCube : MonoBehaviour {

	public bool dontSave;
	private Vector3 position;
	private Transform _transform;
	private bool m_hasBeenCollected;
	private float pickUpDistance;
	private PerfectStrideZone perfectStrideZone;
	private PerfectStrideManager perfectStrideManager;
	public bool intialized;
	private Vector3 startPos = Vector3.zero;
	
	public void Initialize(PerfectStrideZone zone, PerfectStrideManager overlord) {
		pickUpDistance = overlord.pickUpDistance;
		_transform = transform;
		position = _transform.position;
		
		if(PlayerPrefs.HasKey("Tri" + transform.name)) 
		{
			m_hasBeenCollected = PlayerPrefs.GetInt("Tri" + transform.name) > 0;
		}
		else
		{
			// On first sighting this stores 0, so the key exists from then on.
			PlayerPrefs.SetInt("Tri" + transform.name, 0);
		}
		
		perfectStrideManager = overlord;
		perfectStrideZone = zone;
		
		if(m_hasBeenCollected && !dontSave) 
		{
			// Already-collected cubes still add to the counts before being hidden, which keeps the
			// totals correct after a reload.
			perfectStrideManager.CollectedPerfectCube();
			if(perfectStrideZone != null) perfectStrideZone.CollectedPerfectCube();
			gameObject.SetActive(false);
		}
		startPos = transform.position;
		
		renderer.material.SetFloat("_XPos", _transform.position.x );
		renderer.material.SetFloat("_ZPos", _transform.position.z );
		
			
		intialized = true;
	}
	
	void Update () {
		
		// Uses the position cached in Initialize, so moving the cube visually doesn't move its
		// pickup point.
		float sqrMag = Vector3.SqrMagnitude(RM.PP - position);
		// The pickup radius grows with speed: the squared threshold is 8 times a factor clamped to
		// 1..2, so speed 30 gives 8*1.5 = 12 and speed 60 or more gives 16.
		if( sqrMag < 8 * Mathf.Clamp( (RM.P.GetVelocity2D().magnitude/60f) + 1 , 1f, 2f))
		{
		  Collect ();
		  return;
		}
		
	}
	
	public void Collect() {
		PlayerPrefs.SetInt("Tri" + transform.name, 1);
		
		perfectStrideManager.CollectedPerfectCube();
		PlayerPrefs.Save();
		// Deactivating the cube stops Update, so each pickup is counted only once.
		gameObject.SetActive (false);
		
		if(perfectStrideZone != null) perfectStrideZone.CollectedPerfectCube();
	}
}
