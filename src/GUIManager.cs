/*
 * Routes UI events to the map. Loading the map hides the loader, a level selection is matched to
 * its island through Configuration.ISLANDS, and an island selection scrolls the map to that
 * island.
 */
using System;
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    public static GUIManager instance;

    public LevelLoaderUIController levelLoader;

    private MapManager mapManager
    {
        // Looked up on every use, so Manager must be awake and its object must carry a MapManager.
        get { return Manager.instance.GetComponent<MapManager>(); }
    }

    private void Awake()
    {
        instance = this;
    }

    public void OnMapLoaded()
    {
        levelLoader.HideLoader(null);
    }

    /// <summary>
    /// Animates the level on the map, on the island that holds it.
    /// </summary>
    public void LevelSelected(int levelId)
    {
        // The first island whose list holds the level wins; a level that is on no island is
        // ignored.
        foreach (Island island in Configuration.ISLANDS)
        {
            if (Array.IndexOf(island.levelsId, levelId) >= 0)
            {
                mapManager.OnLevelSelected(island.id, levelId);
                return;
            }
        }
    }

    public void OnIslandSelected(Island island)
    {
        mapManager.ScrollToIsland(island.id);
    }
}
