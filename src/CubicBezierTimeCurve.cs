using UnityEngine;

/// <summary>
/// An easing over time: the cubic Bézier curve from (0,0) through p1 and p2 to (1,1), with x as the
/// share of time passed and y as the share of the way from `from` to `to`.
/// </summary>
public class CubicBezierTimeCurve
{
    private const int SEARCH_STEPS = 20;

    private Vector2 mP1;
    private Vector2 mP2;
    private float mTime;
    private bool mReversed;
    private float mFrom;
    private float mTo;

    public CubicBezierTimeCurve(Vector2 p1, Vector2 p2, float time, bool reversed, float from, float to)
    {
        mP1 = p1;
        mP2 = p2;
        mTime = time;
        mReversed = reversed;
        mFrom = from;
        mTo = to;
    }

    /// <summary>
    /// The value at t; reversed runs from `to` down to `from`.
    /// </summary>
    public float GetValue(float t)
    {
        float x = Mathf.Clamp01(t / mTime);

        // The curve's parameter for this x, found by halving.
        float low = 0f;
        float high = 1f;
        for (int i = 0; i < SEARCH_STEPS; i++)
        {
            float middle = (low + high) / 2f;
            if (Bezier(middle, mP1.x, mP2.x) < x)
            {
                low = middle;
            }
            else
            {
                high = middle;
            }
        }

        float y = Bezier((low + high) / 2f, mP1.y, mP2.y);
        return mReversed ? mTo + (mFrom - mTo) * y : mFrom + (mTo - mFrom) * y;
    }

    private static float Bezier(float s, float c1, float c2)
    {
        float u = 1f - s;
        return 3f * u * u * s * c1 + 3f * u * s * s * c2 + s * s * s;
    }
}
