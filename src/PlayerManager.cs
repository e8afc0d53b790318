using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress on the map. A new player has the first island open.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public static PlayerManager instance;

    public PlayerState state;

    private List<IPlayerStateListener> mStateListeners = new List<IPlayerStateListener>();

    private void Awake()
    {
        instance = this;
        state = new PlayerState();
        OpenIsland(Configuration.ISLANDS[0].id);
    }

    /// <summary>
    /// The first paywall island, by number, whose key is not given yet; null when there is none.
    /// </summary>
    public Island GetCurrentPaywall()
    {
        return Configuration.ISLANDS.Find(island => island.type == Island.IslandType.Paywall && !island.keyIsGiven);
    }

    public void AddStateListener(IPlayerStateListener listener)
    {
        mStateListeners.Add(listener);
    }

    public void RemoveStateListener(IPlayerStateListener listener)
    {
        mStateListeners.Remove(listener);
    }

    /// <summary>
    /// Opens the island and moves the map's block line to it before the listeners hear of it.
    /// </summary>
    public void OpenIsland(int islandId)
    {
        Island island;
        if (!Configuration.TryGetIsland(islandId, out island))
        {
            return;
        }

        island.isOpen = true;
        state.MapBlockPosition = island.blockedPosition;

        foreach (IPlayerStateListener listener in mStateListeners.ToArray())
        {
            listener.OnIslandOpened(true);
        }
    }
}
