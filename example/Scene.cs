/*
 * Creates what the editor would hold. Build opens an empty scene and registers the level and map
 * prefabs under their resource paths. It then creates the cameras, the loader and the object that
 * carries the managers, and wires the references the game's components read. BuildMap reads the
 * island list from the config resource and builds one island view per entry; each view keeps the
 * level prefab so it can create its level views. Every clip comes from Animate and lasts
 * CLIP_LENGTH, and only the map's blur clips carry events.
 */
using System;
using SimpleJSON;
using SocialNetwork;
using UnityEngine;

/// <summary>
/// The engine's part: the game's first scene and its prefabs, as the editor holds them. No game
/// logic lives here; the game's own classes do the rest.
/// </summary>
public static class Scene
{
    public const string LEVEL_PREFAB = "Prefabs/Level";
    public const string MAP_PREFAB = "Prefabs/Map";
    /// <summary>
    /// One frame at 60 frames per second, about 0.0167 seconds; Program advances every frame by
    /// this amount.
    /// </summary>
    public const float FRAME = 1f / 60f;
    /// <summary>
    /// Every clip made by Animate lasts half a second, about 30 frames of FRAME.
    /// </summary>
    public const float CLIP_LENGTH = 0.5f;

    /// <summary>
    /// Loads a new scene with the cameras, the loader and the object that carries the managers,
    /// and registers the prefabs. The game starts on the first frame played.
    /// </summary>
    public static void Build()
    {
        // The scene has to exist before any GameObject is created, because the GameObject
        // constructor adds each new object to Engine.scene.
        Engine.LoadScene();
        // The game runs as its Android build, the one that the VK platform's Java plug-in is for.
        Application.platform = RuntimePlatform.Android;

        // The level prefab is registered first and captured by the map's builder, because every
        // island view needs it as its levelPrefab.
        GameObject level = Engine.RegisterPrefab(LEVEL_PREFAB, BuildLevel);
        Engine.RegisterPrefab(MAP_PREFAB, () => BuildMap(level));

        // The main and fx cameras start active and the map camera starts inactive; only the map
        // camera carries the BlurEffect.
        Camera mainCamera = NewCamera("Main Camera", true);
        Camera mapCamera = NewCamera("MapCamera", false);
        mapCamera.gameObject.AddComponent<BlurEffect>();
        Camera fxCamera = NewCamera("FxCamera", true);

        // Components are added in the order listed and each wakes as it is added. Awake on the
        // loader controller therefore runs before the fields below are set.
        GameObject loader = new GameObject("Loader", typeof(Animation), typeof(LevelLoaderUIController));
        LevelLoaderUIController loaderController = loader.GetComponent<LevelLoaderUIController>();
        loaderController.cachedAnimation = Animate(loader, "LoaderShow", "LoaderHide");
        loaderController.showAnimationName = "LoaderShow";
        loaderController.hideAnimationName = "LoaderHide";

        // The same holds here: each manager's Awake runs as the constructor adds it, before the
        // cameras and the loader are assigned.
        GameObject managers = new GameObject("Managers",
            typeof(Manager), typeof(GUIManager), typeof(PlayerManager), typeof(EventManager),
            typeof(SoundManager), typeof(ServerManager), typeof(SocialManager));
        Manager manager = managers.GetComponent<Manager>();
        manager.mainCamera = mainCamera;
        manager.mapCamera = mapCamera;
        manager.fxCamera = fxCamera;
        managers.GetComponent<GUIManager>().levelLoader = loaderController;
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        // The child is first created at the scene root and then moved under the parent.
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// The object's Animation, with a clip of CLIP_LENGTH seconds for each name.
    /// </summary>
    public static Animation Animate(GameObject go, params string[] clipNames)
    {
        // Reuses the Animation the object was created with, as the loader has one, and adds one
        // otherwise. A second Animate call on the same object adds its clips to the same
        // component.
        Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        foreach (string clipName in clipNames)
        {
            // Clips start with no events; only the blur clips get events, in BuildMap.
            animation.AddClip(new AnimationClip { length = CLIP_LENGTH }, clipName);
        }
        return animation;
    }

    private static Camera NewCamera(string name, bool active)
    {
        GameObject go = new GameObject(name, typeof(Camera));
        go.transform.position = new Vector3(0f, 0f, -10f);
        go.SetActive(active);
        return go.GetComponent<Camera>();
    }

    private static GameObject BuildLevel()
    {
        // Each level has two text meshes and one LevelSelected clip, which Program checks after a
        // click.
        GameObject level = new GameObject("Level", typeof(LevelView), typeof(DragingObject));
        LevelView view = level.GetComponent<LevelView>();
        view.numberMesh = Child(level, "Number", typeof(TextMesh)).GetComponent<TextMesh>();
        view.starsMesh = Child(level, "Stars", typeof(TextMesh)).GetComponent<TextMesh>();
        view.cachedAnimation = Animate(level, "LevelSelected");
        return level;
    }

    /// <summary>
    /// The map: its root with an island view for each island of the config, the backgrounds, the
    /// key and the blur foreground, whose fade clips tell the map when the blur may switch.
    /// </summary>
    private static GameObject BuildMap(GameObject level)
    {
        GameObject map = new GameObject("Map", typeof(MapViewController));
        MapViewController controller = map.GetComponent<MapViewController>();
        GameObject mapRoot = Child(map, "MapRoot");
        controller.mapRoot = mapRoot.transform;

        GameObject backgrounds = Child(map, "Backgrounds", typeof(MapBackgroundController));
        controller.backgroundsRoot = backgrounds.transform;
        // These values are read by the map and background controllers. The two layers sit 450
        // apart, at y 0 and 450, and index i ties transformsInCheck[i] to backgrounds[i].
        controller.backgroundScrollCoefficient = 0.5f;
        MapBackgroundController backgroundController = backgrounds.GetComponent<MapBackgroundController>();
        backgroundController.deltaAlpha = 400f;
        backgroundController.transformsInCheck = new Transform[2];
        backgroundController.backgrounds = new SpriteRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject layer = Child(backgrounds, "Background" + i, typeof(SpriteRenderer));
            layer.transform.localPosition = new Vector3(0f, 450f * i, 0f);
            backgroundController.transformsInCheck[i] = layer.transform;
            backgroundController.backgrounds[i] = layer.GetComponent<SpriteRenderer>();
        }

        GameObject key = Child(map, "Key", typeof(SpriteRenderer));
        // The key starts inactive, and an Animation on an inactive object does not play.
        key.SetActive(false);
        controller.key = key.GetComponent<SpriteRenderer>();
        controller.keyTransform = key.transform;
        controller.keyAnimation = Animate(key, "KeyHide");
        controller.hideKeyAnimName = "KeyHide";

        controller.blurForeground = Child(map, "BlurForeground", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        controller.blurAlpha = 0.8f;
        controller.cachedAnimation = Animate(map, "BlurEnable", "BlurDisable");
        controller.enableAnimationName = "BlurEnable";
        controller.disableAnimationName = "BlurDisable";
        // Animation events are sent by name to the map object, where MapViewController receives
        // them. OnCanEnableBlur fires when BlurEnable reaches its end at CLIP_LENGTH;
        // OnCanDisableBlur, at time 0, fires on the first frame BlurDisable plays.
        controller.cachedAnimation["BlurEnable"].clip.AddEvent(new AnimationEvent { functionName = "OnCanEnableBlur", time = CLIP_LENGTH });
        controller.cachedAnimation["BlurDisable"].clip.AddEvent(new AnimationEvent { functionName = "OnCanDisableBlur", time = 0f });

        // The islands are read from data.islands in the config text resource. A missing path reads
        // as a node with Count 0, which gives a map with no islands.
        JSONNode islands = JSONNode.Parse(Resources.Load<TextAsset>("config").text)["data"]["islands"];
        controller.islandViewControllers = new IslandViewController[islands.Count];
        for (int i = 0; i < islands.Count; i++)
        {
            controller.islandViewControllers[i] = BuildIsland(mapRoot, islands[i], level);
        }

        return map;
    }

    private static IslandViewController BuildIsland(GameObject mapRoot, JSONNode island, GameObject level)
    {
        // The object is named Island followed by the id text, while islandKey takes the same id as
        // an int.
        GameObject go = Child(mapRoot, "Island" + island["id"].Value, typeof(IslandViewController));
        IslandViewController view = go.GetComponent<IslandViewController>();
        view.islandKey = island["id"].AsInt;
        view.levelPrefab = level;
        view.levelViewsRoot = Child(go, "Levels").transform;
        view.islandDraw = Child(go, "Draw", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();

        GameObject info = Child(go, "Info");
        view.islandInfoRootObject = info;
        view.islandNumberMesh = Child(info, "Number", typeof(TextMesh)).GetComponent<TextMesh>();
        view.islandNameMesh = Child(info, "Name", typeof(TextMesh)).GetComponent<TextMesh>();
        view.valueCollectedCountMesh = Child(info, "Stars", typeof(TextMesh)).GetComponent<TextMesh>();

        GameObject key = Child(go, "Key", typeof(SpriteRenderer));
        key.SetActive(false);
        view.key = key.GetComponent<SpriteRenderer>();
        view.keyGiveAnim = Animate(key, "KeyGive");
        view.keyGiveAnimName = "KeyGive";

        // Only islands whose type equals Paywall get a lock and a glow. On all other islands,
        // paywallAnimator, paywallIsOpenAnimation and fxRotate stay unset.
        if (island["type"].AsInt == (int)Island.IslandType.Paywall)
        {
            GameObject paywallLock = Child(go, "Lock", typeof(Animator));
            // Like the key, the lock starts inactive.
            paywallLock.SetActive(false);
            view.paywallAnimator = paywallLock.GetComponent<Animator>();
            view.paywallIsOpenAnimation = Animate(paywallLock, "LockOpen");

            GameObject glow = Child(go, "Glow", typeof(FxRotatedBackground));
            FxRotatedBackground fx = glow.GetComponent<FxRotatedBackground>();
            fx.backAnimation = Animate(glow, "GlowShow", "GlowHide");
            fx.showAnimationName = "GlowShow";
            fx.hideAnimationName = "GlowHide";
            view.fxRotate = fx;
        }

        return view;
    }
}
