/// <summary>
/// Receivers of EventManager's block and unblock broadcasts.
/// </summary>
public interface IEventManagerListener
{
    void BlockActivity();

    void UnblockActivity();
}
