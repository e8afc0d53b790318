/*
 * Score goal: met once the manager's score reaches power, and it also decides whether buying extra
 * steps is offered.
 */
namespace Assets.Scripts.Model.LevelConditions
{
    public sealed class ScorePointsCondition : LevelCondition
    {
        public ScorePointsCondition(float power, bool isNecessary, bool isStarCondition)
            : base(ConditionType.ScorePoints, power, isNecessary, isStarCondition)
        {
        }

        public override bool IsConditionComplete(MatchThreeManager gm)
        {
            if (!base.IsConditionComplete(gm))
            {
                return false;
            }

            return gm.Score >= power;
        }

        public override bool IsCanBuySteps(MatchThreeManager gm, bool afterGameOver)
        {
            if (!base.IsCanBuySteps(gm, afterGameOver))
            {
                return false;
            }

            // Optional score goals never block buying steps.
            if (!isNecessary)
            {
                return true;
            }

            int averageScore = CalculateStepLimit(gm.State.purshareStepEnableCoefficient);
            // After game over, steps are offered only if the shortfall fits the limit: power 1000,
            // score 800, limit 250 gives 200 <= 250, true.
            return !afterGameOver || power - gm.Score <= averageScore;
        }
    }
}
