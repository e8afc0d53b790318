using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves its object to a point along a curve, frame by frame.
/// </summary>
public class CurveMover : MonoBehaviour
{
    public void MoveTo(Vector2 pos, float duration, Action callback, bool reversed)
    {
        StartCoroutine(Moving(pos, duration, callback, reversed));
    }

    /// <summary>
    /// The curve bends through the corner beside the straight way: first along y, or first along x
    /// when reversed.
    /// </summary>
    private IEnumerator Moving(Vector3 target, float duration, Action callback, bool reversed)
    {
        Vector3 start = transform.position;
        Vector3 corner = reversed ? new Vector3(target.x, start.y, start.z) : new Vector3(start.x, target.y, start.z);
        QuadraticBezierCurve curve = new QuadraticBezierCurve(start, corner, target, duration, false);

        float timer = 0f;
        while (timer < duration)
        {
            yield return null;
            timer += Time.deltaTime;
            transform.position = curve.GetValue(timer);
        }

        if (callback != null)
        {
            callback();
        }
    }
}
