/*
 * CreateShatter spawns a new object named Shatter, adds a ShatterBehavior and passes it the source
 * transform, material and settings. ShatterParams carries those settings with their defaults.
 */
using UnityEngine;

public static class Shatter {
	/// <summary>
	/// Each call makes its own object and returns nothing.
	/// </summary>
	public static void CreateShatter ( Transform t, Material m, ShatterParams shatterParams ) {
		GameObject go = new GameObject();
		go.name = "Shatter";
 		go.AddComponent<ShatterBehavior>();
		go.GetComponent<ShatterBehavior>().Create(t,m,shatterParams);
	}
}

public class ShatterParams {
	public float force = 1;
	public bool useFacesForForce;
	public bool createUvs;
	public bool createNormals;
	public bool doubleSided;
	public bool inLocalSpace;
	public bool useForce;
	public bool useFrustumCulling = true;
	public int maxFacesShatteredPerFrame = 25;
	public float destructionTime = 4;
	public int skipEveryOtherXFace = 2;
	public bool doPulse = true;
	
	public float gravityForce = -9.8F;
}
