/*
 * Shows one mini-game condition of a level: its icon, its progress as count over target, and a
 * completion mark that appears only when requested.
 */
using UnityEngine;

public class MiniGameConditionController : MonoBehaviour
{
    public UISprite imageSprite;
    public TextMesh countMesh;
    public UISprite completedSprite;

    public string completedSpriteName;
    public string incompletedSpriteName;

    private GameObject _cachedGameObject;

    public Animation completitionAnimation;

    public GameObject cachedGameObject
    {
        get
        {
            if (_cachedGameObject == null)
            {
                _cachedGameObject = gameObject;
            }

            return _cachedGameObject;
        }
    }

    public bool isBusy
    {
        get
        {
            // True while the completion clip plays.
            return completitionAnimation.isPlaying;
        }
    }

    public void UpdateView(MatchThreeManager gm, LevelCondition condition)
    {
        if (gm == null || condition == null)
        {
            cachedGameObject.SetActive(false);
            return;
        }

        // Conditions that are not mini-game conditions hide the slot.
        if(!condition.isMiniGameCondition)
        {
            cachedGameObject.SetActive(false);
            return;
        }

        cachedGameObject.SetActive(true);

        // Both values are truncated to int, so a count of 2.7 against a power of 10 reads "2/10".
        countMesh.text = string.Format("{0}/{1}", (int)condition.GetMiniGameCount(gm), (int)condition.power);
        completedSprite.spriteName = condition.IsConditionComplete(gm) ? completedSpriteName : incompletedSpriteName;
        // The mark's sprite is chosen now but stays hidden until ShowCompletition.
        completedSprite.cachedGameObject.SetActive(false);

        // The icon sprite is named after the condition type.
        imageSprite.spriteName = condition.type.ToString();
    }

    public void ShowCompletition()
    {
        completedSprite.cachedGameObject.SetActive(true);
        completitionAnimation.Play();
    }
}
