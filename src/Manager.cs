using UnityEngine;
using SimpleJSON;
using Com.Drasara.DwarfRush.Model.VkPlatform;

/// <summary>
/// The game's entry in the first scene: loads the configuration, starts the VK platform with its
/// parameters and opens the map.
/// </summary>
public class Manager : MonoBehaviour
{
    private const string CONFIG_RESOURCE = "config";

    public static Manager instance;
    public static System.Random RAND = new System.Random();

    public Camera mainCamera;
    public Camera mapCamera;
    public Camera fxCamera;

    private void Awake()
    {
        instance = this;

        JSONNode root = JSONNode.Parse(Resources.Load<TextAsset>(CONFIG_RESOURCE).text);
        Configuration.Load(root);

        VkPlatformManager.Initialise();
        VkPlatformManager.Instance.SetBaseParameters(new VkPlatformBaseParams(root["data"]["vk_platform"]));
    }

    private void Start()
    {
        gameObject.AddComponent<MapManager>();
    }

    /// <summary>
    /// The island of the furthest level with stars collected; 0 for a player who has none.
    /// </summary>
    public int GetLastPlayedIslandId()
    {
        int islandId = 0;
        foreach (Island island in Configuration.ISLANDS)
        {
            foreach (int levelId in island.levelsId)
            {
                Level level;
                if (Configuration.LEVELS.TryGetValue(levelId, out level) && level.starsCollected > 0)
                {
                    islandId = island.id;
                }
            }
        }

        return islandId;
    }

    /// <summary>
    /// The open island with the highest number; paywall islands count only when withPaywall.
    /// </summary>
    public int GetLastOpenedIslandId(bool withPaywall)
    {
        int islandId = 0;
        foreach (Island island in Configuration.ISLANDS)
        {
            if (island.isOpen && (withPaywall || island.type != Island.IslandType.Paywall))
            {
                islandId = island.id;
            }
        }

        return islandId;
    }
}
