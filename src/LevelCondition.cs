using UnityEngine;

/// <summary>
/// A rule of a level, measured against power. The base checks pass for a present game manager.
/// </summary>
public class LevelCondition
{
    public readonly ConditionType type;
    public readonly float power;
    public readonly bool isNecessary;

    /// <summary>
    /// Set on the conditions that the level's mini-game shows.
    /// </summary>
    public bool isMiniGameCondition;

    public LevelCondition(ConditionType type, float power, bool isNecessary, bool isStarCondition)
    {
        this.type = type;
        this.power = power;
        this.isNecessary = isNecessary;
    }

    public LevelCondition(ConditionType type, float power) : this(type, power, false, false)
    {
    }

    public virtual bool IsConditionComplete(MatchThreeManager gm)
    {
        return gm != null;
    }

    public virtual bool IsCanBuySteps(MatchThreeManager gm, bool afterGameOver)
    {
        return gm != null;
    }

    public virtual bool CanAddStone(MatchThreeManager gm)
    {
        return gm != null;
    }

    /// <summary>
    /// Power times the coefficient, as a whole number: power 5000 at 0.16 gives 800.
    /// </summary>
    public int CalculateStepLimit(float coefficient)
    {
        return Mathf.RoundToInt(power * coefficient);
    }

    /// <summary>
    /// The progress measured against power: the score, the time left or the stone gems dropped.
    /// </summary>
    public float GetMiniGameCount(MatchThreeManager gm)
    {
        switch (type)
        {
            case ConditionType.ScorePoints:
                return gm.Score;
            case ConditionType.ScoreTime:
                return gm.TimeToEnd;
            default:
                return gm.DroppedStoneGemsOnField;
        }
    }
}
