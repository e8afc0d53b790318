/*
 * Scrolls the map vertically. Drag input moves mapRoot, and backgroundsRoot follows with its y
 * scaled by backgroundScrollCoefficient. On release the map either springs back inside
 * BottomPos..TopPos or continues with an eased inertial move. Selection and blur messages from
 * child islands are relayed to messageReciever. For the key sequence, ShowKeyGiving plays an
 * island's key animation, and ScrollWithKeyToPaywall then scrolls to the current paywall and flies
 * the key into it. While dragBlocked is set, input is ignored and the inertial move stops.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MapViewController : MonoBehaviour
{
    /// <summary>
    /// Sent with true or false by OnCanEnableBlur and OnCanDisableBlur.
    /// </summary>
    private const string IS_CAN_ENABLE_BLUR_EVENT = "CanEnableBlur";
    private const string IS_DISABLED_ANIMATOR_KEY = "IsDisabled";

    public GameObject messageReciever;
    public IslandViewController[] islandViewControllers;

    public SpriteRenderer key;
    public Transform keyTransform;
    public Animation keyAnimation;
    public string hideKeyAnimName;

    public Transform mapRoot;
    public Rigidbody2D mapRootBody;

    public Transform backgroundsRoot;
    public Rigidbody2D backgroundRootBody;
    public float backgroundScrollCoefficient;

    public SpriteRenderer blurForeground;
    public float blurAlpha;

    public string enableAnimationName;
    public string disableAnimationName;
    public Animation cachedAnimation;

    /// <summary>
    /// MaxDeviation sets the horizontal spread of the key's flight curve, and KeyTime is the flight
    /// duration in seconds.
    /// </summary>
    public float MaxDeviation = 100f;
    public float KeyTime = 0.5f;

    public float mainScrollCoefficient = 1f;

    /// <summary>
    /// TopPos.y and BottomPos.y bound the local y of mapRoot.
    /// </summary>
    public Vector3 TopPos = new Vector3(0.0f, 300.0f, 0.0f);
    public Vector3 BottomPos = Vector3.zero;

    [HideInInspector]
    public bool dragBlocked = false;

    public string usedCameraName = "MapCamera";

    public Camera usedCamera;

    public float scrollTime = 1f;

    private Vector3 oldPos;
    /// <summary>
    /// True from a press or release until the first drag event. The inertial move runs only while
    /// it stays true, so a new drag stops it.
    /// </summary>
    private bool mDragNotStarted = true;

    public float moveTime = 2.5f;

    private float mStartPos;
    private float mEndPos;

    /// <summary>
    /// mStartPos and mEndPos are sampled every mCheckPeriod drag events, and their difference sets
    /// the inertial speed.
    /// </summary>
    private int mCheckPeriod = 2;
    private int mTakePosTimer = 0;


    void Awake()
    {
        // The camera is found by name. If none matches, usedCamera keeps its inspector value, and
        // dragging does nothing while it is null.
        foreach (Camera currentCamera in Camera.allCameras)
        {
            if (currentCamera.name == usedCameraName)
            {
                usedCamera = currentCamera;
                break;
            }
        }

        foreach (IslandViewController ivc in islandViewControllers)
        {
            if (ivc == null)
            {
                continue;
            }

            // Child islands send their selection messages to this object.
            ivc.reciever = this.gameObject;
        }
    }

    void OnCanEnableBlur()
    {
        if (messageReciever != null)
            messageReciever.SendMessage(IS_CAN_ENABLE_BLUR_EVENT, true);
    }

    void OnCanDisableBlur()
    {
        if (messageReciever != null)
            messageReciever.SendMessage(IS_CAN_ENABLE_BLUR_EVENT, false);
    }

    void OnLevelSelected(LevelView levelView)
    {
        if (messageReciever != null)
        {
            messageReciever.SendMessage("OnLevelSelected", levelView, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnIslandSelected(IslandViewController islandView)
    {
        if (messageReciever != null)
        {
            messageReciever.SendMessage("OnIslandSelected", islandView, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// isDisabled true selects the disable animation, or blur alpha 0. The opposite clip is stopped
    /// first. isEnableRightNow sets the blur alpha directly instead of animating it.
    /// </summary>
    public void SetEnabled(bool isDisabled, bool isEnableRightNow = false)
    {
        if (cachedAnimation.IsPlaying(isDisabled ? enableAnimationName : disableAnimationName))
        {
            cachedAnimation.Stop(isDisabled ? enableAnimationName : disableAnimationName);
        }

        if (isEnableRightNow)
        {
            Color buffer = blurForeground.color;
            buffer.a = isDisabled ? 0f : blurAlpha;
            blurForeground.color = buffer;
            return;
        }

        cachedAnimation.Play(isDisabled ? disableAnimationName : enableAnimationName);
    }

    public void SetMapBlockPosition(float newBlockPosition)
    {
        // The block position is always stored as non-positive, so 250 and -250 both become -250.
        newBlockPosition *= newBlockPosition > 0 ? -1 : 1;
        BottomPos.y = newBlockPosition;
    }

    #region Key showing and hiding

    public void ShowKeyGiving(int islandId, Action callback)
    {
        for (int i = 0; i < islandViewControllers.Length; i++)
        {
            if (islandViewControllers[i] == null || islandViewControllers[i].model == null)
            {
                continue;
            }

            if (islandViewControllers[i].model.id != islandId)
            {
                continue;
            }

            // Acts on the first island whose model id matches. After its animation, the shared key
            // sprite takes that island key's place and scale, the island key is hidden, and the
            // island is refreshed before callback runs.
            islandViewControllers[i].OnShowKeyGiving(
                delegate()
                {
                    keyTransform.position = islandViewControllers[i].key.transform.position;
                    keyTransform.localScale = islandViewControllers[i].key.transform.localScale;
                    key.color = Color.white;
                    key.gameObject.SetActive(true);
                    islandViewControllers[i].key.gameObject.SetActive(false);
                    islandViewControllers[i].UpdateView();

                    if (callback != null)
                        callback();
                });

            break;
        }
    }

    public void ScrollWithKeyToPaywall(Action callback)
    {
        // With no current paywall, the key only plays its hide animation in place.
        Island paywall = PlayerManager.instance.GetCurrentPaywall();

        if (paywall == null)
        {
            StartCoroutine(OnKeyHiding(callback));
        }
        else
        {
            MoveToIsland(paywall.id, true, delegate()
            {
                StartCoroutine(InsertKeyToLock(paywall.id, delegate()
                {
                    if (callback != null)
                        callback();
                }));
            });
        }
    }

    IEnumerator InsertKeyToLock(int islandId, Action callback)
    {
        float deviation;

        IslandViewController island = null;
        for (int i = 0; i < islandViewControllers.Length; i++)
        {
            // Islands are matched here by islandKey, whereas MoveToIsland matches by model.id.
            if (islandViewControllers[i] == null || islandViewControllers[i].islandKey != islandId)
            {
                continue;
            }

            island = islandViewControllers[i];
            break;
        }
        keyAnimation.Play(hideKeyAnimName);

        // With no matching island, the coroutine ends when the hide clip stops, and callback is
        // not invoked.
        if (island == null)
        {
            while (keyAnimation.IsPlaying(hideKeyAnimName))
                yield return null;
            yield break;
        }

        // Example: MaxDeviation 100 gives Next(20000)/100, which lies in 0..199.99, minus 100, so
        // the offset falls in -100..99.99.
        deviation = Manager.RAND.Next((int)(MaxDeviation * 200f)) / 100f - MaxDeviation;

        // The control point takes the key's x plus the offset, but this object's y and z.
        Vector3 p1 = new Vector3(keyTransform.position.x + deviation, transform.position.y, transform.position.z);
        QuadraticBezierCurve positionBezier = new QuadraticBezierCurve(keyTransform.position, p1, island.transform.position, KeyTime, false);
        float timer = 0.0f;
        while (timer < KeyTime)
        {
            keyTransform.position = positionBezier.GetValue(timer);
            timer += Time.deltaTime;
            yield return null;
        }

        // Snaps to the island, since the last curve sample may fall short of KeyTime.
        keyTransform.position = island.transform.position;

        while (keyAnimation.IsPlaying(hideKeyAnimName))
            yield return null;

        keyAnimation.gameObject.SetActive(false);

        if (callback != null)
            callback();
    }

    IEnumerator OnKeyHiding(Action callback)
    {
        keyAnimation.Play(hideKeyAnimName);
        while (keyAnimation.IsPlaying(hideKeyAnimName))
            yield return null;

        if (callback != null)
            callback();
    }

    #endregion

    private void OnPress(bool isDown)
    {
        if (isDown)
        {

            OnMouseDown();
        }
        else
        {
            OnMouseUp();
        }
    }

    void OnMouseDown()
    {
        if (dragBlocked)
            return;

        mDragNotStarted = true;
    }

    void OnMouseUp()
    {
        if (dragBlocked)
            return;

        mDragNotStarted = true;

        // Past a border the map springs back; otherwise the inertial move starts.
        float mapY = mapRoot.localPosition.y;

        if (mapY > TopPos.y || mapY < BottomPos.y)
        {
            StartCoroutine(ToBorder());
        }
        else
        {
            StartCoroutine(DraggingMove());
        }

        // Reset so the next drag takes a position sample on its first moving event.
        mTakePosTimer = 0;
    }

    IEnumerator ToBorder()
    {
        float startP = mapRoot.localPosition.y;
        // Targets the border that was exceeded.
        float endP = startP > TopPos.y ? TopPos.y : BottomPos.y;

        // Linear move over 0.2 seconds. Frame steps can overshoot slightly, so the final
        // assignments snap to the exact border.
        float speed = (endP - startP) / 0.2f;
        float timer = 0.0f;

        while (timer <= 0.2f)
        {
            Vector3 p = mapRoot.localPosition;
            p.y += speed * Time.deltaTime;
            mapRoot.localPosition = p;
            p.y *= backgroundScrollCoefficient;
            backgroundsRoot.localPosition = p;
            timer += Time.deltaTime;

            yield return null;
        }

        mapRoot.localPosition = new Vector3(mapRoot.localPosition.x, endP, mapRoot.localPosition.z);
        backgroundsRoot.localPosition = new Vector3(
            backgroundsRoot.localPosition.x,
            endP * backgroundScrollCoefficient,
            backgroundsRoot.localPosition.z);
    }

    IEnumerator DraggingMove()
    {
        float timer = 0.0f;
        // The speed comes from the last sampled drag distance. Each frame's step is that speed
        // times curve.GetValue(timer), clamped to TopPos..BottomPos.
        float speed = (mEndPos - mStartPos)  * mainScrollCoefficient / moveTime;
        CubicBezierTimeCurve curve = new CubicBezierTimeCurve(new Vector2(1f / moveTime, 0.01f), new Vector2(1f, 0.93f), moveTime, true, 0f, 1f);
        while (mDragNotStarted && timer < moveTime && !dragBlocked)
        {
            Vector3 endPos = mapRoot.localPosition + new Vector3(0f, speed * curve.GetValue(timer), 0f);
            endPos.y = endPos.y > TopPos.y ? TopPos.y : endPos.y < BottomPos.y ? BottomPos.y : endPos.y;
            mapRoot.localPosition = endPos;
            endPos.y *= backgroundScrollCoefficient;
            backgroundsRoot.localPosition = endPos;
            timer += Time.deltaTime;
            yield return null;
        }
    }

    void OnDrag(Vector2 delta)
    {
        OnMouseDrag();
    }

    void OnMouseDrag()
    {
        if (dragBlocked)
            return;

        if (usedCamera == null)
        {
            return;
        }

        Vector3 newPos = Input.mousePosition;
        // Converted to world space, with x and z zeroed so only vertical movement counts.
        newPos = usedCamera.ScreenToWorldPoint(newPos);

        newPos.x = 0;
        newPos.z = 0;

        if (!mDragNotStarted)
        {
            // With mCheckPeriod 2, a new sample is taken on every second drag event, and the
            // previous sample becomes mStartPos.
            mTakePosTimer--;

            if (mTakePosTimer <= 0)
            {
                mStartPos = mEndPos;
                mEndPos = newPos.y;
                mTakePosTimer = mCheckPeriod;
            }

            Vector3 mapPos = mapRoot.localPosition;

            // Beyond a border the map moves at a quarter rate. Example: a 40-unit drag moves it
            // 10.
            if (mapPos.y > TopPos.y || mapPos.y < BottomPos.y)
            {
                mapPos += (newPos - oldPos) * mainScrollCoefficient * 0.25f;
            }
            else
            {
                mapPos += (newPos - oldPos) * mainScrollCoefficient;
            }

            mapRoot.localPosition = mapPos;
            mapPos.y *= backgroundScrollCoefficient;
            backgroundsRoot.localPosition = mapPos;
        }
        else
        {
            // The first drag event after a press only records positions and does not move the map.
            mStartPos = newPos.y;
            mEndPos = newPos.y;
        }

        mDragNotStarted = false;
        oldPos = newPos;
    }

    #region Moving to specified island by id

    /// <summary>
    /// Sets mapRoot y to the negated island y. callback runs at once when not scrolling and after
    /// the scroll otherwise. If no island matches, callback is never called.
    /// </summary>
    public void MoveToIsland(int islandId, bool isScrolling, Action callback = null)
    {
        for (int i = 0; i < islandViewControllers.Length; i++)
        {
            if (islandViewControllers[i] == null || islandViewControllers[i].model == null)
            {
                continue;
            }

            if (islandViewControllers[i].model.id != islandId)
            {
                continue;
            }

            if (isScrolling)
            {
                StartCoroutine(ScrollingToPoint(-islandViewControllers[i].model.position.y, callback));
            }
            else
            {
                Vector3 mapPos = mapRoot.localPosition;
                mapPos.y = -islandViewControllers[i].model.position.y;
                mapRoot.localPosition = mapPos;
                mapPos.y *= backgroundScrollCoefficient;
                backgroundsRoot.localPosition = mapPos;

                if (callback != null)
                    callback();
            }

            break;
        }
    }

    IEnumerator ScrollingToPoint(float point, Action callback)
    {
        Vector3 pos = mapRoot.localPosition;

		// Linear speed over scrollTime. Example: from y 0 to -300 with scrollTime 1 moves at -300
		// per second.
		float speed = (point - pos.y) / scrollTime;
		
		float time = scrollTime;
		
		while(time > 0) 
		{
			// The last step is clamped to the remaining time, so the steps sum to scrollTime and
			// the map ends on the target point.
			float deltaTime = Mathf.Min(Time.deltaTime, time);
			
			time -= deltaTime;
			
			float path = speed * deltaTime;
			
			pos.y += path;
			
			mapRoot.localPosition = pos;
			Vector3 bgpos = pos;
			bgpos.y *= backgroundScrollCoefficient;
			backgroundsRoot.localPosition = bgpos;
			
			yield return null;
		}
		mapRoot.localPosition = pos;
		Vector3 bgpos2 = pos;
		bgpos2.y *= backgroundScrollCoefficient;
		backgroundsRoot.localPosition = bgpos2;


        // Waits one more frame after the final position before invoking callback.
        yield return null;

        if (callback != null)
            callback();
    }

    #endregion
}
