/*
 * Cross-fades background sprites as the map scrolls. Each transformsInCheck entry is paired by
 * index with a backgrounds entry, and the pair nearest yPositionCenter becomes the main
 * background. In InMain state, the first other pair inside the band yPositionCenter ± deltaAlpha
 * becomes the secondary and the state changes to InSwitch. Alpha then blends between the two until
 * the secondary either leaves the band, where it is dropped, or crosses the centre, where it
 * becomes main. Start must run before the band limits are used.
 */
using UnityEngine;

public class MapBackgroundController : MonoBehaviour
{
    private enum BackgroundState : byte
    {
        InMain, InSwitch
    }

    public float yPositionCenter;
    /// <summary>
    /// Half-width of the band around yPositionCenter in which a second background fades in.
    /// </summary>
    public float deltaAlpha;

    public Transform[] transformsInCheck;
    public SpriteRenderer[] backgrounds;


    private float mTopAlphaPos;
    private float mBottomAlphaPos;
    /// <summary>
    /// Band half-width as a positive number, used to normalise alpha.
    /// </summary>
    private float mDistance;

    private Transform mMainTransform;
    private SpriteRenderer mMainRenderer;

    private Transform mSecondaryTransform;
    private SpriteRenderer mSecondaryRenderer;

    private BackgroundState bgState = BackgroundState.InMain;
    /// <summary>
    /// Records which side the secondary entered from. Crossing the centre toward the other side
    /// promotes it to main.
    /// </summary>
    private bool mInSwitchFromTop = false;

    private void Start()
    {
        mTopAlphaPos = yPositionCenter + deltaAlpha;
        mBottomAlphaPos = yPositionCenter - deltaAlpha;

        mDistance = Mathf.Abs(deltaAlpha);
    }

    private void Update()
    {
        // The search repeats each frame until some pair with both entries non-null exists.
        if(mMainRenderer == null)
            SearchMainRenderer();

        CheckBackgrounds();
    }

    private void CheckBackgrounds()
    {
        if (mMainRenderer == null)
            return;

        switch (bgState)
        {
            case BackgroundState.InMain:
                CheckMainState();
                break;
            case BackgroundState.InSwitch:
                CheckSwitchState();
                break;
        }
    }

    private void CheckMainState()
    {
        for (int i = 0; i < transformsInCheck.Length; i++)
        {
            // The two arrays are indexed together, so backgrounds needs at least as many entries
            // as transformsInCheck.
            if (transformsInCheck[i] == null || backgrounds[i] == null)
                continue;

            if (backgrounds[i] == mMainRenderer)
                continue;

            float pos = transformsInCheck[i].position.y;

            if (pos <= mTopAlphaPos && pos >= mBottomAlphaPos)
            {
                // Only an exact match with the centre swaps main immediately without a fade.
                if (pos == yPositionCenter)
                {
                    mMainRenderer.gameObject.SetActive(false);
                    mMainRenderer = backgrounds[i];
                    mMainTransform = transformsInCheck[i];
                    mMainRenderer.gameObject.SetActive(true);
                    CheckAlpha();
                    break;
                }

                mInSwitchFromTop = pos > yPositionCenter;
                bgState = BackgroundState.InSwitch;
                mSecondaryTransform = transformsInCheck[i];
                mSecondaryRenderer = backgrounds[i];

                mSecondaryRenderer.gameObject.SetActive(true);
                CheckAlpha();
                break;
            }
        }
    }

    private void CheckSwitchState()
    {
        if (mMainRenderer == null ||
            mMainTransform == null ||
            mSecondaryRenderer == null ||
            mSecondaryTransform == null)
            return;

        // The secondary left the band: it is hidden and the main background stays.
        if (mSecondaryTransform.position.y > mTopAlphaPos ||
            mSecondaryTransform.position.y < mBottomAlphaPos)
        {
            mSecondaryRenderer.gameObject.SetActive(false);
            mSecondaryRenderer = null;
            mSecondaryTransform = null;
            bgState = BackgroundState.InMain;
        }

        else if (mInSwitchFromTop && mSecondaryTransform.position.y < yPositionCenter ||
            !mInSwitchFromTop && mSecondaryTransform.position.y > yPositionCenter)
        {
            // The secondary crossed the centre: the old main is hidden and the secondary takes its
            // place.
            mMainRenderer.gameObject.SetActive(false);
            mMainTransform = mSecondaryTransform;
            mMainRenderer = mSecondaryRenderer;
            mSecondaryRenderer = null;
            mSecondaryTransform = null;
            bgState = BackgroundState.InMain;
        }

        // After either transition the secondary is null, so this makes the main background fully
        // opaque.
        CheckAlpha();
    }

    private void CheckAlpha()
    {
        if (mMainRenderer == null)
            return;

        if (mSecondaryRenderer == null)
        {
            mMainRenderer.color = Color.white;
            return;
        }

        if (mMainTransform == null || mSecondaryTransform == null)
            return;

        // Main alpha is the secondary's distance from the centre divided by the band half-width,
        // and the secondary gets the rest. Example: deltaAlpha 10 with the secondary 2.5 above the
        // centre gives main 0.25 and secondary 0.75.
        float value = Mathf.Abs(
            mSecondaryTransform.position.y - yPositionCenter);

        Color newAlpha = Color.white;
        newAlpha.a = value / mDistance;
        mMainRenderer.color = newAlpha;
        newAlpha.a = 1f - newAlpha.a;
        mSecondaryRenderer.color = newAlpha;
    }

    private void SearchMainRenderer()
    {
        // The nearest pair wins, and ties keep the earlier index because the comparison is strict.
        // Other backgrounds keep their active state.
        float minDistance = float.MaxValue;

        for (int i = 0; i < transformsInCheck.Length; i++)
        {
            if (transformsInCheck[i] == null || backgrounds[i] == null)
                continue;

            float distance = Mathf.Abs(
                transformsInCheck[i].position.y - yPositionCenter);

            if (distance < minDistance)
            {
                minDistance = distance;
                mMainTransform = transformsInCheck[i];
                mMainRenderer = backgrounds[i];
            }
        }

        if (mMainRenderer != null)
        {
            mMainRenderer.gameObject.SetActive(true);
            mMainRenderer.color = Color.white;
        }
    }
}
