/*
 * Moves the object along the spline over time. The elapsed time, scaled by speed and shifted by
 * offSet, is wrapped into 0 to 1, so a speed of 0.5 covers the path in 2 seconds.
 */
using UnityEngine;

public class SplineAnimator : MonoBehaviour {
    public Spline spline; // Path to be followed
    public float offSet;
    public float passedTime;
    public WrapMode wrapMode = WrapMode.Clamp;
    public float speed = 1f;

	void Update ()
    {
        passedTime += Time.deltaTime * speed;
        float val = SplineUtilities.SplineUtils.WrapValue(passedTime + offSet, 0, 1, wrapMode);
        transform.position = spline.GetPositionOnSpline(val);
        transform.rotation = spline.GetOrientationOnSpline(val);
	}
}
