/*
 * Each frame, keeps the object on the spline point nearest the target. The nearest parameter comes
 * from a search over 0 to 1, refined iterations times; offset is then added and the result is
 * wrapped into 0 to 1. Nothing happens until both target and spline are assigned.
 */
using UnityEngine;

public class SplineAnimatorClosestPoint : MonoBehaviour {
    public Spline spline; // Path to be followed
    public Transform target;
    public float offset;
    public WrapMode wMode = WrapMode.Clamp;
    public int iterations = 5;
    public float diff = 0.5f;

	// Update is called once per frame
    void Update()
    {
        if (target == null || spline == null)
        {   
            return;
        }

        float val = SplineUtilities.SplineUtils.WrapValue(
            spline.GetClosestPointParam(target.position, iterations, 0, 1, 0.01f) + offset, 0, 1, wMode);
        transform.position = spline.GetPositionOnSpline(val);
        transform.rotation = spline.GetOrientationOnSpline(val);
	}
}
