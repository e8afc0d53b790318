/*
 * Time goal: after the base checks pass, it counts as complete while the manager's remaining time
 * is at least power.
 */
namespace Assets.Scripts.Model.LevelConditions
{
    public sealed class ScoreTimeCondition : LevelCondition
    {
        public ScoreTimeCondition(float power, bool isNecessary, bool isStarCondition)
            : base(ConditionType.ScoreTime, power, isNecessary, isStarCondition)
        {
        }

        public override bool IsConditionComplete(MatchThreeManager gm)
        {
            if (!base.IsConditionComplete(gm))
            {
                return false;
            }

            // Equal time still completes the goal.
            return gm.TimeToEnd >= power;
        }
    }
}
