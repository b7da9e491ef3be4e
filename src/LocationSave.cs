/*
 * Keeps the respawn point as the name of the nearest zone transform, stored in PlayerPrefs under
 * "SpawnPosition". Initialize must run before Spawn because it chooses m_zone. Update re-saves the
 * nearest zone every 8 seconds.
 */
using UnityEngine;

public class LocationSave : MonoBehaviour
{
	
	public Transform[] zones;
	public Transform initalStartZone;
	private Transform m_zone;
	public float boost = 0;
	private bool m_boosted;
	
	private float timeDelay = 8;
	
	public void Spawn()
	{
		RM.PT.position = m_zone.position;
		Vector3 rot = new Vector3(0, m_zone.rotation.eulerAngles.y, 0);
		RM.PT.rotation = Quaternion.Euler(rot);
		RM.PR.velocity = Vector3.zero;
	}
	
	public void Initialize()
	{
		foreach(Transform zone in zones)
		{
			zone.renderer.enabled = false;
		}
		if(PlayerPrefs.HasKey("SpawnPosition"))
		{
			m_zone = GetZoneByName(PlayerPrefs.GetString("SpawnPosition"));
			// A saved name that matches no zone falls back to the start zone.
			if(m_zone == null)
				m_zone = initalStartZone;
			Spawn();
		}
		else
		{
			m_zone = initalStartZone;
			SaveLocation(m_zone);
			// On first run the start zone is saved, but RM.PT is placed at fixed coordinates
			// rather than at that zone.
			RM.PT.position = new Vector3(-692.16f, 103.05f, 333f);
			Vector3 rot  =  new Vector3(0, 112.6f, 0);
			RM.PT.rotation = Quaternion.Euler(rot);
			RM.PR.velocity = Vector3.zero;
		}
	}
	
	void Update()
	{
		timeDelay-= Time.deltaTime;
		if(timeDelay <= 0)
		{
			m_zone = GetClosestZone();
			SaveLocation(m_zone);
			timeDelay = 8f;
		}
	}
	
	private Transform  GetClosestZone()
	{
		// -1 means nothing has been found yet, because squared distances are never negative; the
		// first zone is taken, and later zones only if they are closer.
		float min = -1;
		Transform trans = null;
		foreach(Transform zone in zones)
		{
			float mag = Vector3.SqrMagnitude(zone.position - RM.PP);
			if(mag < min || min < -0.5f)
			{
				min = mag;
				trans = zone;
			}
		}
		print(trans.name);
		return trans;
	}
	
	private void SaveLocation(Transform trans)
	{
		PlayerPrefs.SetString("SpawnPosition", trans.name);
	}
	
	private Transform GetZoneByName(string name)
	{
		// The first zone with a matching name wins, so zone names need to be unique.
		foreach(Transform z in zones)
			if(name == z.name) return z;
		
		return null;
	}
}
