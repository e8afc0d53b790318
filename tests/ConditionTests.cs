/*
 * Checks level-condition rules against a bare MatchThreeManager whose Score, TimeToEnd, State and
 * stone counters are set directly. The facts cover when score and time conditions count as
 * complete, when moves may be bought after game over, and when a stone gem may drop. They also
 * cover how MiniGameConditionController shows a condition as a badge.
 */
using Assets.Scripts.Model.LevelConditions;
using UnityEngine;
using Xunit;

public class ConditionTests : GameTest
{
    private readonly MatchThreeManager gm;

    public ConditionTests()
    {
        gm = new GameObject("Game", typeof(MatchThreeManager)).GetComponent<MatchThreeManager>();
    }

    [Fact]
    public void ConditionsCompleteOnScoreAndTimeLeft()
    {
        ScorePointsCondition score = new ScorePointsCondition(5000f, true, true);
        ScoreTimeCondition time = new ScoreTimeCondition(30f, true, false);

        // Both thresholds are inclusive: 5000 points completes a 5000 target while 4999 does not,
        // and 30 s left completes the 30 s condition while 29.5 s does not.
        gm.Score = 4999;
        gm.TimeToEnd = 30f;
        Assert.False(score.IsConditionComplete(gm));
        Assert.True(time.IsConditionComplete(gm));

        gm.Score = 5000;
        gm.TimeToEnd = 29.5f;
        Assert.True(score.IsConditionComplete(gm));
        Assert.False(time.IsConditionComplete(gm));
        // A null manager gives false rather than throwing.
        Assert.False(score.IsConditionComplete(null));
    }

    [Fact]
    public void AfterGameOverMovesCanBeBoughtOnlyWithinTheStepLimit()
    {
        ScorePointsCondition score = new ScorePointsCondition(5000f, true, true);
        // With a 0.16 coefficient the buying limit lands at 4200, the 5000 target less 16%: 4200
        // may buy and 4199 may not.
        gm.State = new MatchThreeState { purshareStepEnableCoefficient = 0.16f };

        gm.Score = 4200;
        Assert.True(score.IsCanBuySteps(gm, true));
        gm.Score = 4199;
        Assert.False(score.IsCanBuySteps(gm, true));
        // The limit applies only when the second argument is true, and a condition built with both
        // flags false allows buying at any score.
        Assert.True(score.IsCanBuySteps(gm, false));
        Assert.True(new ScorePointsCondition(5000f, false, false).IsCanBuySteps(gm, true));
    }

    [Fact]
    public void AStoneDropsWhenNoneIsOnTheFieldOrTheCountdownHasRunOut()
    {
        // An interval of 4.7 steps restarts the countdown at 4, so the fraction is cut off;
        // rounding would give 5.
        StoneGemAddCondition stones = new StoneGemAddCondition(4.7f);

        // With no stone gem on the field a stone may drop at once, and the countdown restarts.
        Assert.True(stones.CanAddStone(gm));
        Assert.Equal(4, gm.stepCountToNextStoneGem);

        gm.DroppedStoneGemsOnField = 1;
        gm.stepCountToNextStoneGem = 1;
        // With one stone on the field and one step still to go, no stone drops.
        Assert.False(stones.CanAddStone(gm));

        gm.stepCountToNextStoneGem = 0;
        // A countdown run down to 0 allows a drop even with a stone already on the field.
        Assert.True(stones.CanAddStone(gm));
        Assert.Equal(4, gm.stepCountToNextStoneGem);
    }

    [Fact]
    public void TheMiniGameBadgeShowsOnlyMiniGameConditions()
    {
        MiniGameConditionController badge = Make<MiniGameConditionController>(c =>
        {
            c.imageSprite = Child<UISprite>(c);
            c.countMesh = Child<TextMesh>(c);
            c.completedSprite = Scene.Child(c.gameObject, "Mark", typeof(UISprite)).GetComponent<UISprite>();
            c.completedSpriteName = "done";
            c.incompletedSpriteName = "not_done";
            c.completitionAnimation = Scene.Animate(c.gameObject, "Complete");
        });
        ScoreTimeCondition condition = new ScoreTimeCondition(30f, true, false);
        gm.TimeToEnd = 12.7f;

        badge.UpdateView(gm, condition);
        // A condition not marked as a mini-game condition hides the badge.
        Assert.False(badge.gameObject.activeSelf);

        condition.isMiniGameCondition = true;
        badge.UpdateView(gm, condition);
        Assert.True(badge.gameObject.activeSelf);
        // 12.7 s left against a 30 s target shows as "12/30", the time cut down to whole seconds.
        Assert.Equal("12/30", badge.countMesh.text);
        Assert.Equal("not_done", badge.completedSprite.spriteName);
        // The image sprite is expected to carry the name "ScoreTime" for this condition.
        Assert.Equal("ScoreTime", badge.imageSprite.spriteName);
        // The completed mark stays hidden, with the not-done sprite, until ShowCompletition is
        // called.
        Assert.False(badge.completedSprite.gameObject.activeSelf);

        badge.ShowCompletition();
        Assert.True(badge.completedSprite.gameObject.activeSelf);
        // The badge reports itself busy straight after ShowCompletition starts its animation.
        Assert.True(badge.isBusy);
    }
}
