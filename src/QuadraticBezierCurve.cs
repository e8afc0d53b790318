using UnityEngine;

public class QuadraticBezierCurve
{
    private Vector3 mP0;
    private Vector3 mP1;
    private Vector3 mP2;
    private float mTime;
    private bool mReversed;

    public QuadraticBezierCurve(Vector3 p0, Vector3 p1, Vector3 p2, float time, bool reversed)
    {
        mP0 = p0;
        mP1 = p1;
        mP2 = p2;
        mTime = time;
        mReversed = reversed;
    }

    /// <summary>
    /// The point at t / time, clamped to the curve's ends; reversed runs from p2 back to p0.
    /// </summary>
    public Vector3 GetValue(float t)
    {
        float u = Mathf.Clamp01(t / mTime);
        if (mReversed)
        {
            u = 1f - u;
        }

        float v = 1f - u;
        return v * v * mP0 + 2f * v * u * mP1 + u * u * mP2;
    }
}
