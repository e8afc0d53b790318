/*
 * Shows, one at a time, friends whose scores are compared against an animated running score, with
 * the points still needed to pass each one. UpdateView loads the list without champions and sets
 * the cursor on its last entry. Each Update then takes entries backwards, skips the player's own
 * entry, and shows the friend's avatar and gap. OnUpdateScore sets the target that runningScore
 * eases toward. Once runningScore passes the shown friend's score, the next entry is taken, and
 * when no entries remain the user record container is shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

using SocialNetwork;

public class FriendGamePanelViewController : MonoBehaviour
{
    public TextMesh playerScore;

    public GameObject container;
    public GameObject friendsInfoContainer;
    public GameObject userRecordContainer;

    public GameObject avatarRendererObject;
    public Material avatarMaterial;
    public SpriteRenderer avatarRenderer;

    /// <summary>
    /// Target score set by OnUpdateScore. runningScore chases it a fraction per frame, and the
    /// displayed gap is measured from runningScore.
    /// </summary>
    public int currentScore {get;set;}
    public int runningScore {get;set;}

    /// <summary>
    /// Fraction of the remaining gap added to runningScore each frame. At 0.05, a gap of 1000 adds
    /// 50, and the next gap of 950 adds 47.
    /// </summary>
    public float updateCoefficient = 0.05f;

    private UserData mShowedUser;
    /// <summary>
    /// Index of the next entry to show, walking mUsersData from the end toward 0. A value below 0
    /// means every entry has been taken.
    /// </summary>
    private int mShowedUserNumber;
    private List<UserData> mUsersData = new List<UserData>();

    /// <summary>
    /// Guards the switch to the user record layout so it is applied once, not every frame.
    /// </summary>
    private bool mRecordObjectsSettuped;
    private NumberFormatInfo mUsedFormatInfo;

    private void Awake()
    {
        // The invariant culture's NumberFormatInfo is read-only, so a writable clone is needed
        // before the group separator can change. With "#,#", 12345 then prints as "12 345" and 0
        // prints as an empty string.
        mUsedFormatInfo = CultureInfo.InvariantCulture.NumberFormat.Clone() as NumberFormatInfo;
        mUsedFormatInfo.NumberGroupSeparator = " ";
    }

    private void Update()
    {
        if(mShowedUser == null)
        {
            if(mUsersData == null || mUsersData.Count == 0)
            {
                gameObject.SetActive(false);
                return;
            }


            // Every entry has been taken, so switch once to the record layout and skip the score
            // animation.
            if(mShowedUserNumber < 0)
            {
                if(!mRecordObjectsSettuped)
                {
                    mRecordObjectsSettuped = true;
                    container.SetActive(true);
                    friendsInfoContainer.SetActive(false);
                    userRecordContainer.SetActive(true);
                }
                return;
            }
            else
            {
                mShowedUser = mUsersData[mShowedUserNumber];
                mShowedUserNumber--;

                // A null slot is skipped, and the next Update takes the following index.
                if(mShowedUser == null)
                {
                    return;
                }

                // The player's own entry is not shown as a friend. If it was the last entry, a
                // list holding only the player hides the panel; otherwise the record layout
                // appears and mShowedUser keeps the player's entry, so later frames count against
                // the player's own score. If entries remain, the slot is cleared so the next frame
                // moves on.
                if(mShowedUser.isUser)
                {
                    if(mShowedUserNumber < 0)
                    {
                        if(mUsersData.Count <= 1)
                        {
                            container.SetActive(false);
                        }
                        else
                        {
                            container.SetActive(true);
                            friendsInfoContainer.SetActive(false);
                            userRecordContainer.SetActive(true);
                        }
                    }
                    else
                    {
                        mShowedUser = null;
                    }
                    return;
                }
                else
                {
                    container.SetActive(true);
                    friendsInfoContainer.SetActive(true);
                    userRecordContainer.SetActive(false);
                    // The text shows how far runningScore is below the friend's score.
                    playerScore.text = (mShowedUser.score - runningScore).ToString("#,#", mUsedFormatInfo);
                    UpdateAvatar();
                }
            }
        }

        if(currentScore == runningScore)
        {
            return;
        }

        // Steps by a truncated fraction of the gap and snaps once that fraction is under one
        // point. With coefficient 0.05, a gap of 19 gives 0.95, so runningScore becomes
        // currentScore. The sign test stops a step from overshooting in either direction.
        float diff = (currentScore - runningScore) * updateCoefficient;
        int sign = diff > 0f ? 1 : -1;
        if(Mathf.Abs(diff) < 1f)
        {
            runningScore = currentScore;
        }
        else
        {
            runningScore += (int)diff;
            runningScore = runningScore * sign >= currentScore * sign ? currentScore : runningScore;
        }
        playerScore.text = (mShowedUser.score - runningScore).ToString("#,#", mUsedFormatInfo);
        
        // Passing the friend clears the slot so the next Update takes the next entry.
        if(runningScore > mShowedUser.score)
        {
            mShowedUser = null;
        }
    }
    
    public void UpdateView(IEnumerable<UserData> users)
    {
        // Resets counters and layout only; the cursor starts at the last entry, and Update does
        // the showing.
        runningScore = 0;
        currentScore = 0;
        mRecordObjectsSettuped = false;
        playerScore.text = string.Empty;

        mUsersData.Clear();

        if(users == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            mUsersData.InsertRange(0, users);
            for(int i = 0; i < mUsersData.Count; i++)
            {
                var user = mUsersData[i];

                if(user.isChampion)
                {
                    // The post-decrement keeps i on the element that shifted into the removed
                    // slot.
                    mUsersData.RemoveAt(i--);
                    continue;
                }
            }
            mShowedUser = null;
            mShowedUserNumber = mUsersData.Count - 1;

            gameObject.SetActive(true);
            container.SetActive(false);
            friendsInfoContainer.SetActive(false);
            userRecordContainer.SetActive(false);
        }
    }

    public void OnUpdateScore(int score)
    {
        currentScore = score;
    }

    /// <summary>
    /// Drops the current avatar before requesting the shown user's picture, which arrives in
    /// OnAvatarLoaded.
    /// </summary>
    private void UpdateAvatar()
    {
        ClearAvatarTexture();

        if(mShowedUser == null)
        {
            return;
        }

        SocialManager.instance.GetAvatarForSocialData(mShowedUser.socialData, OnAvatarLoaded);
    }
    
    private void ClearAvatarTexture()
    {
        // Only the SpriteRenderer component is destroyed, not its GameObject, so OnAvatarLoaded
        // can add a fresh one. Unloading unused assets afterwards frees the old texture if nothing
        // else references it.
        if(avatarRenderer != null)
        {
            avatarRenderer.gameObject.SetActive(false);

            var toDestroy = avatarRenderer;

            avatarRenderer = null;

            DestroyImmediate(toDestroy);

            Resources.UnloadUnusedAssets();
        }
    }

    private void OnAvatarLoaded(Texture texture, object metadata)
    {
        // An existing renderer means an avatar is already shown, so further results are ignored.
        if(avatarRenderer == null)
        {
            SocialData data = (metadata as SocialData);

            // A result whose SocialData is not the shown user's is discarded together with its
            // texture. A shown user without socialData accepts any SocialData.
            if(data == null || mShowedUser == null || (data != mShowedUser.socialData && mShowedUser.socialData != null))
            {
                Destroy(texture);

                Resources.UnloadUnusedAssets();
                return;
            }

            avatarRenderer = avatarRendererObject.AddComponent<SpriteRenderer>();

            avatarRenderer.material = avatarMaterial;
            // The sprite covers the whole texture, with its pivot at the center.
            avatarRenderer.sprite = Sprite.Create(texture as Texture2D, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            
            avatarRenderer.gameObject.SetActive(true);
        }
    }
}
