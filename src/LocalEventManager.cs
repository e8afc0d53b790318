using System.Collections.Generic;

/// <summary>
/// A queue of tickets: each event waits until every ticket handed out before its own is released.
/// </summary>
public class LocalEventManager
{
    private int mNextTicket;
    private List<int> mQueue = new List<int>();

    public int SubscribeToEventQueue()
    {
        mQueue.Add(mNextTicket);
        return mNextTicket++;
    }

    public bool CanStart(int ticket)
    {
        return mQueue.Count > 0 && mQueue[0] == ticket;
    }

    public void UnsubscribeFromEventQueue(int ticket)
    {
        mQueue.Remove(ticket);
    }
}
