/*
 * Replaces the rigidbody's gravity with a pull toward the nearest point on the spline. Each
 * physics step, the offset to that point times its length to the power -3 gives an inverse-square
 * force, so at distance 2 the force is 9.81 × mass / 4.
 */
using UnityEngine;

public class SplineGravitySimulator : MonoBehaviour {
    public Spline spline;
    public float gravityConstant = 9.81f;
    public int iterations = 5;

	void Start () {
        rigidbody.useGravity = false;
	}
	void FixedUpdate () {
        if (rigidbody == null || spline == null)
        {
            return;
        }
        Vector3 pointToLookAt = spline.GetPositionOnSpline(
            spline.GetClosestPointParam(rigidbody.position, iterations, 0, 1, 0.01f));
        Vector3 ForceDirection = pointToLookAt - rigidbody.position;
        Vector3 gravForce = ForceDirection * Mathf.Pow(ForceDirection.magnitude, -3) * gravityConstant * rigidbody.mass;
        rigidbody.AddForce(gravForce);
	}
}
