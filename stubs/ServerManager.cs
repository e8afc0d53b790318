// Stand-in for the game's server, which can't be had here: it answers with the results that the
// host puts into it, or with failure while it is offline.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ServerManager : MonoBehaviour
{
    public static ServerManager instance;

    public bool isOffline;
    public Dictionary<int, List<UserData>> usersForLevels = new Dictionary<int, List<UserData>>();

    private void Awake()
    {
        instance = this;
    }

    public void GetUsersForLevel(int levelId, Action<bool, IEnumerable<UserData>> callback)
    {
        if (isOffline)
        {
            callback(false, null);
            return;
        }

        List<UserData> users;
        usersForLevels.TryGetValue(levelId, out users);
        callback(true, users ?? new List<UserData>());
    }
}
