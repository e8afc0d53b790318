public class PlayerState
{
    /// <summary>
    /// The blockedPosition of the last open island: the map scrolls no further.
    /// </summary>
    public float MapBlockPosition { get; set; }
}
