/*
 * Allows a stone gem when the field has none or the step countdown has run out, restarting the
 * countdown at power.
 */
namespace Assets.Scripts.Model.LevelConditions
{
    public sealed class StoneGemAddCondition : LevelCondition
    {
        public StoneGemAddCondition(float power) : base(ConditionType.StoneGemAdd, power)
        {
        }

        public override bool CanAddStone(MatchThreeManager gm)
        {
            if (!base.CanAddStone(gm))
            {
                return false;
            }

            if (gm.DroppedStoneGemsOnField == 0 || gm.stepCountToNextStoneGem <= 0)
            {
                // Casting truncates: power 5.9 restarts it at 5.
                gm.stepCountToNextStoneGem = (int) power;
                return true;
            }

            return false;
        }
    }
}
