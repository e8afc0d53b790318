/*
 * Keeps a list of IEventManagerListener objects and tells every one of them to block or to unblock
 * activity. The last EventManager to wake becomes the shared instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoBehaviour
{
    public static EventManager instance;

    /// <summary>
    /// A listener added twice is called twice, and a single Remove drops only one of its entries.
    /// </summary>
    private List<IEventManagerListener> mListeners = new List<IEventManagerListener>();

    private void Awake()
    {
        instance = this;
    }

    public void AddListener(IEventManagerListener listener)
    {
        mListeners.Add(listener);
    }

    public void RemoveListener(IEventManagerListener listener)
    {
        mListeners.Remove(listener);
    }

    public void BlockActivity()
    {
        // Iterates over a copy, so a listener may add or remove listeners during the call; those
        // changes apply from the next broadcast.
        foreach (IEventManagerListener listener in mListeners.ToArray())
        {
            listener.BlockActivity();
        }
    }

    public void UnblockActivity()
    {
        foreach (IEventManagerListener listener in mListeners.ToArray())
        {
            listener.UnblockActivity();
        }
    }
}
