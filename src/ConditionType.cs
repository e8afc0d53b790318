/// <summary>
/// Three kinds of condition, which take the default values 0, 1 and 2 in the order declared.
/// </summary>
public enum ConditionType
{
    ScorePoints,
    ScoreTime,
    StoneGemAdd
}
