public class MatchThreeState
{
    /// <summary>
    /// The share of a score goal that may still be missing when moves are bought after game over.
    /// </summary>
    public float purshareStepEnableCoefficient;
}
