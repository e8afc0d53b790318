using UnityEngine;

/// <summary>
/// The match-three screen's manager: the progress of the level being played, which the level
/// conditions read.
/// </summary>
public class MatchThreeManager : MonoBehaviour
{
    public int stepCountToNextStoneGem;

    public int Score { get; set; }

    public float TimeToEnd { get; set; }

    public int DroppedStoneGemsOnField { get; set; }

    public MatchThreeState State { get; set; }
}
