/*
 * Shakes an object around its rest position. Each Shake call adds intensity per axis, up to
 * maxIntensity. Update drains the intensity at shakeDecay per second and offsets the local
 * position by a random point scaled by what remains. Because intensity is added as shakeDecay *
 * time and drained at shakeDecay per second, Shake(t) lasts about t seconds: with shakeDecay 2,
 * Shake(0.5) adds 1, which reaches 0 after half a second.
 */
using UnityEngine;

public class ShakeController : MonoBehaviour
{
    /// <summary>
    /// Rate that is both added per unit of time and drained per second.
    /// </summary>
    public float shakeDecay;
    public float maxIntensity;

    private float mShakeIntensityX;
    private float mShakeIntensityY;
    private Transform _cachedTransform;
    private Vector3 mStartPosition;

    public Transform cachedTransform
    {
        get
        {
            if(_cachedTransform == null)
            {
                _cachedTransform = transform;
            }
            return _cachedTransform;
        }
    }

    protected virtual void Awake()
    {
        UpdateStartPosition();
    }

    protected virtual void OnDisable()
    {
        // Returns the object to rest so a shake interrupted by deactivation does not keep its
        // offset.
        cachedTransform.localPosition = mStartPosition;
        mShakeIntensityX = 0f;
        mShakeIntensityY = 0f;
    }
    
    /// <summary>
    /// Call after moving the object so later shakes center on the new position.
    /// </summary>
    public virtual void UpdateParams()
    {
        UpdateStartPosition();
    }

    private void UpdateStartPosition()
    {
        mStartPosition = cachedTransform.localPosition;
        mShakeIntensityX = 0f;
        mShakeIntensityY = 0f;
    }

    public virtual void Shake(float time)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        mShakeIntensityX += shakeDecay * time;
        mShakeIntensityY += shakeDecay * time;

        mShakeIntensityX = mShakeIntensityX > maxIntensity ? maxIntensity : mShakeIntensityX;
        mShakeIntensityY = mShakeIntensityY > maxIntensity ? maxIntensity : mShakeIntensityY;
    }


    public virtual void Shake(float time, float xDecayCoeff, float yDecayCoeff)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // The per-axis coefficients stretch or shorten each axis. An xDecayCoeff of 2 makes the
        // horizontal shake last twice as long.
        mShakeIntensityX += shakeDecay * xDecayCoeff * time;
        mShakeIntensityY += shakeDecay * yDecayCoeff * time;

        mShakeIntensityX = mShakeIntensityX > maxIntensity ? maxIntensity : mShakeIntensityX;
        mShakeIntensityY = mShakeIntensityY > maxIntensity ? maxIntensity : mShakeIntensityY;
    }

    protected virtual void Update()
    {
        if (mShakeIntensityX > 0f || mShakeIntensityY > 0f)
        {
            mShakeIntensityX -= shakeDecay * Time.deltaTime;
            mShakeIntensityY -= shakeDecay * Time.deltaTime;

            // Clamping at zero makes the final shaking frame put that axis back on the rest
            // position.
            mShakeIntensityX = mShakeIntensityX < 0f ? 0f : mShakeIntensityX;
            mShakeIntensityY = mShakeIntensityY < 0f ? 0f : mShakeIntensityY;

            Vector3 position = Random.insideUnitSphere;
            position.x *= mShakeIntensityX;
            position.y *= mShakeIntensityY;
            // Depth stays at the rest position.
            position.z = 0;
            cachedTransform.localPosition = mStartPosition + position;
        }
    }
}
