/*
 * Drives one island on the map. PrepareView creates a LevelView for each level id in the island
 * model, places the views using a layout from LevelPositionComposer, and then calls UpdateView,
 * which styles the island according to its type. The NGUI callbacks OnDrag, OnPress and OnClick
 * tell a tap apart from a vertical drag, and only a tap without a drag sends OnIslandSelected to
 * reciever. Level taps from child views come back through OnLevelSelected and are relayed to
 * reciever. Key giving runs as a coroutine that calls back once its animation has stopped.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class IslandViewController : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_IslandRecipients;
    [SerializeField]
    private string m_IslandRecipientMessage = "OnSetIslandEvent";

    public GameObject levelPrefab;
    public GameObject reciever;
    public int islandKey;

    public SpriteRenderer islandDraw;
    public Animator paywallAnimator;
    public Animation paywallIsOpenAnimation;
    public FxRotatedBackground fxRotate;

    public TextMesh islandNumberMesh;
    public TextMesh islandNameMesh;
    public TextMesh valueCollectedCountMesh;

    public Animation keyGiveAnim;
    public string keyGiveAnimName;
    public SpriteRenderer key;

    public GameObject islandInfoRootObject;

    public Transform levelViewsRoot;
    public List<LevelView> levelViews;

    public Island model;

    /// <summary>
    /// Set by UpdateView for paywall islands and cleared by Update. The animator flags are written
    /// on the next Update, after the animator object has been activated.
    /// </summary>
    private bool mNeedUpdateAnimator = false;

    void Update()
    {
        if (mNeedUpdateAnimator)
        {
            mNeedUpdateAnimator = false;

            if (paywallAnimator == null)
                return;

            paywallAnimator.SetBool("IsOpen", model.keyIsGiven);
            paywallAnimator.SetBool("IsInitiated", true);
        }
    }

    #region NGUI Integration

    /// <summary>
    /// Minimum vertical pointer movement, in screen pixels, before a press counts as a drag. The
    /// setter ignores negative values and keeps the previous one.
    /// </summary>
    private float _reactionDelta = 5.0f;
    public float reactionDelta
    {
        get { return _reactionDelta; }
        set
        {
            if (value < 0f)
            {
                return;
            }

            _reactionDelta = value;
        }
    }

    private Vector3 oldPos;
    private bool dragged = false;
    /// <summary>
    /// While true, the next drag event only records the start position and does not test the
    /// distance.
    /// </summary>
    private bool touchJustStarted = true;
    /// <summary>
    /// Set on press-down and cleared by any drag event. OnClick acts only while it is still set, so
    /// a click that follows a drag is dropped.
    /// </summary>
    private bool mJustClicked = false;

    private void OnDrag(Vector2 delta)
    {
        mJustClicked = false;
        OnMouseDrag();
    }

    /// <summary>
    /// Only the y distance from the first recorded position is tested, and dragged stays true until
    /// release. Example: reactionDelta 5, start y 100, current y 106 gives a distance of 6, so
    /// dragged becomes true.
    /// </summary>
    private void OnMouseDrag()
    {
        if (touchJustStarted)
        {
            oldPos = Input.mousePosition;
            dragged = false;
            touchJustStarted = false;
            return;
        }
        if (dragged) return;
        Vector3 newPos = Input.mousePosition;
        if (Mathf.Abs(oldPos.y - newPos.y) > reactionDelta) dragged = true;
    }

    private void OnPress(bool isDown)
    {
        if (isDown)
        {
            // небольшой workaround необходимый для того
            // чтобы не зацеплять сообщение "OnMouseUpAsButton", которое
            // формируется NGUI.
            mJustClicked = true;
        }
        else
        {
            // Release resets drag tracking so the next press starts fresh.
            OnMouseUp();
        }
    }

    private void OnClick()
    {
        if (!mJustClicked)
        {
            return;
        }

        OnMouseUpAsButton();
    }

    private void OnMouseUp()
    {
        touchJustStarted = true;
        dragged = false;
    }

    private void OnMouseUpAsButton()
    {
        // Selection needs both an undragged press and a receiver. The drag state is reset in every
        // case.
        if (!dragged)
            if (reciever != null)
                reciever.SendMessage("OnIslandSelected", this, SendMessageOptions.DontRequireReceiver);
        touchJustStarted = true;
        dragged = false;
    }

    #endregion

    /// <summary>
    /// Child LevelViews reach this method because PrepareView sets their reciever to this object.
    /// </summary>
    private void OnLevelSelected(LevelView lv)
    {
        if (reciever != null)
            reciever.SendMessage("OnLevelSelected", lv, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Appends to levelViews, which it does not clear. A level id missing from Configuration.LEVELS
    /// leaves lvl null, and the view is still created with a null model. If model is null, no views
    /// are made, and UpdateView then deactivates the object.
    /// </summary>
    public void PrepareView()
    {
        if (model != null)
        {
            for (int i = 0; i < model.levelsId.Length; i++)
            {
                Level lvl;
                Configuration.LEVELS.TryGetValue(model.levelsId[i], out lvl);
                LevelView lv = Instantiate(levelPrefab).GetComponent<LevelView>();
                lv.transform.parent = levelViewsRoot;
                lv.transform.localScale = Vector3.one;
                lv.model = lvl;
                // Level taps return to this island, but DragingObject on the child reports
                // straight to the map's receiver.
                lv.reciever = this.gameObject;
                DragingObject d = lv.GetComponent<DragingObject>();
                if (d != null)
                {
                    d.reciever = reciever;
                }
                levelViews.Add(lv);
            }
        }

        // Layouts are keyed by level count, so 4 levels asks for the layout stored under
        // items_count 4. Views beyond the returned count keep their instantiated position.
        List<Vector3> positions = model != null ? LevelPositionComposer.GetPosititonsForCount(model.levelsId.Length) : null;

        for (int i = 0; positions != null && i < positions.Count && i < levelViews.Count; i++)
        {
            levelViews[i].transform.localPosition = positions[i];
        }

        UpdateView();
    }

    /// <summary>
    /// Each recipient gets the model before the null check, so recipients also receive null.
    /// </summary>
    public void UpdateView()
    {
        for (int i = 0; i < m_IslandRecipients.Length; i++)
        {
            m_IslandRecipients [i].SendMessage(m_IslandRecipientMessage, model, SendMessageOptions.DontRequireReceiver);
        }

        if (model == null)
        {
            gameObject.SetActive(false);
            return;
        }

        transform.localPosition = model.position;

        // Closed islands are drawn at half opacity.
        if (model.isOpen)
        {
            if (islandDraw != null)
                islandDraw.color = Color.white;
        }
        else
        {

            if (islandDraw != null)
                islandDraw.color = new Color(1f, 1f, 1f, 0.5f);
        }

        switch (model.type)
        {
            case Island.IslandType.Default:
                // Refreshes each level view and sums the stars of those that have a model.
                // Example: 3, 2 and 0 stars with valueCount 9 shows "5/9".
                int stars = 0;

                for (int i = 0; i < levelViews.Count; i++)
                {
                    levelViews[i].UpdateView();
                    if (levelViews[i].model != null)
                    {
                        stars += levelViews[i].model.starsCollected;
                    }
                }

                valueCollectedCountMesh.text = string.Format("{0}/{1}", stars, model.valueCount);
                islandNameMesh.text = LanguageManager.GetLangString(model.name);
                islandNumberMesh.text = model.number.ToString();

                // The info panel hides once the key is given, except while keyIsJustGiven is set.
                islandInfoRootObject.SetActive(!model.keyIsGiven || model.keyIsJustGiven);

                break;

            case Island.IslandType.Paywall:
                // Without an animator, paywall setup is skipped entirely.
                if (paywallAnimator == null)
                    return;

                paywallAnimator.gameObject.SetActive(true);
                mNeedUpdateAnimator = true;
                // The rotating glow and the open animation run only while the island is open and
                // its key is not yet given.
                if (model.isOpen && !model.keyIsGiven)
                {
                    fxRotate.isShowed = true;
                    paywallIsOpenAnimation.Play();
                }
                else
                {
                    fxRotate.isShowed = false;
                    paywallIsOpenAnimation.Stop();
                }

                break;

        }
    }

    /// <summary>
    /// Animates only the first view whose level Id matches. Views with a null entry or null model
    /// are skipped, and no match does nothing.
    /// </summary>
    public void AnimateLevelViewWithId(int levelId)
    {
        foreach (LevelView lv in levelViews)
        {
            if (lv == null || lv.model == null)
            {
                continue;
            }

            if (lv.model.Id != levelId)
            {
                continue;
            }

            lv.Animate();
            break;
        }
    }

    public void OnShowKeyGiving(Action callback)
    {
        StartCoroutine(KeyGivingShowing(callback));
    }

    /// <summary>
    /// Shows the island's key sprite and polls once per frame until the named clip stops playing,
    /// then invokes callback if it is not null.
    /// </summary>
    IEnumerator KeyGivingShowing(Action callback)
    {
        key.gameObject.SetActive(true);
        keyGiveAnim.Play(keyGiveAnimName);
        while (keyGiveAnim.IsPlaying(keyGiveAnimName))
        {
            yield return null;
        }

        if (callback != null)
        {
            callback();

        }
    }
}
