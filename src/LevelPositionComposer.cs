/*
 * Reads level layouts from the JSON array data.levels_positions into a table keyed by item count,
 * and serves a layout for a given level count. PreparePositions must run before
 * GetPosititonsForCount, because the table is created only there.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public static class LevelPositionComposer
{
    /// <summary>
    /// items_count of the entry flagged is_exception_count, used as the fallback key. It stays 0 if
    /// no entry is flagged, and the last flagged entry wins if several are.
    /// </summary>
    private static int ExceptionCount = 0;
    private static Dictionary<int, List<Vector3>> mALL_POSITIONS;

    public static void PreparePositions(JSONNode root)
    {
        mALL_POSITIONS = new Dictionary<int, List<Vector3>>();

        JSONNode arr = root["data"]["levels_positions"];

        for (int i = 0; i < arr.Count; i++)
        {
            int items = arr[i]["items_count"].AsInt;
            bool isExc = arr[i]["is_exception_count"].AsBool;

            if (isExc)
            {
                ExceptionCount = items;
            }

            List<Vector3> poss = new List<Vector3>();
            JSONNode positionsArray = arr[i]["positions"];
            for (int j = 0; j < positionsArray.Count; j++)
            {
                JSONNode curPos = positionsArray[j];
                Vector3 pos = new Vector3(
                    curPos["x"].AsInt,
                    curPos["y"].AsInt,
                    curPos["z"].AsInt);

                poss.Add(pos);
            }
            // A later entry with the same items_count replaces an earlier one.
            mALL_POSITIONS[items] = poss;
        }
    }

    public static List<Vector3> GetPosititonsForCount(int count)
    {
        List<Vector3> points = null;
        // An unknown count falls back to the exception layout. If that is also missing, the result
        // is null and callers get no positions.
        mALL_POSITIONS.TryGetValue(count, out points);

        if (points == null)
        {
            mALL_POSITIONS.TryGetValue(ExceptionCount, out points);
        }

        return points;
    }
}
