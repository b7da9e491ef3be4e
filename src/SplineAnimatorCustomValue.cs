/*
 * Moves the object along the spline like SplineAnimator and tints it by the spline's custom value
 * at that point. The colour blends linearly from red at 0 to blue at 1, so a value of 0.5 gives
 * (0.5, 0, 0.5) with alpha 1.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SplineAnimatorCustomValue : MonoBehaviour {
    public Spline spline; // Path to be followed
    public float offSet;
    public float passedTime;
    public WrapMode wrapMode = WrapMode.Clamp;
    public float speed = 1f;

	void Update ()
    {
        passedTime += Time.deltaTime * speed;
        float val = SplineUtilities.SplineUtils.WrapValue(passedTime + offSet, 0, 1, wrapMode);
        float customVal = spline.GetCustomValueOnSpline(val);
        transform.position = spline.GetPositionOnSpline(val);
        transform.rotation = spline.GetOrientationOnSpline(val);
        renderer.material.color = Color.red * (1-customVal) + Color.blue * customVal;
	}
}
