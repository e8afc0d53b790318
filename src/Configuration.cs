using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The islands and levels of the map, read from the config's "data".
/// </summary>
public static class Configuration
{
    public static Dictionary<int, Level> LEVELS = new Dictionary<int, Level>();
    public static List<Island> ISLANDS = new List<Island>();

    /// <summary>
    /// Islands are kept in number order, with a level for each id in their level lists; the level
    /// layouts go to LevelPositionComposer.
    /// </summary>
    public static void Load(JSONNode root)
    {
        LEVELS = new Dictionary<int, Level>();
        ISLANDS = new List<Island>();

        JSONNode islands = root["data"]["islands"];
        for (int i = 0; i < islands.Count; i++)
        {
            JSONNode node = islands[i];
            int[] levelsId = new int[node["levels"].Count];
            for (int j = 0; j < levelsId.Length; j++)
            {
                levelsId[j] = node["levels"][j].AsInt;
                LEVELS[levelsId[j]] = new Level(levelsId[j]);
            }

            ISLANDS.Add(new Island(
                node["id"].AsInt,
                node["number"].AsInt,
                node["name"].Value,
                (Island.IslandType)node["type"].AsInt,
                node["value_count"].AsInt,
                levelsId,
                new Vector2((float)node["x"].AsDouble, (float)node["y"].AsDouble),
                node["needed_friend_count"].AsInt,
                (float)node["blocked_position"].AsDouble));
        }

        ISLANDS.Sort((a, b) => a.number - b.number);
        LevelPositionComposer.PreparePositions(root);
    }

    public static bool TryGetIsland(int id, out Island island)
    {
        island = ISLANDS.Find(i => i.id == id);
        return island != null;
    }
}
