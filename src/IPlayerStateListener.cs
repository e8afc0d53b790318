/// <summary>
/// Notified when an island opens, with a flag passed as justOpened.
/// </summary>
public interface IPlayerStateListener
{
    void OnIslandOpened(bool justOpened);
}
