/*
 * Builds the map scene. On Awake it switches to the map camera, loads the Map prefab, binds each
 * island view to its Island from Configuration and moves to the last played or last opened island.
 * Player state and event updates refresh the island views and the map block position. Level and
 * island selections go to GUIManager unless activity is blocked, and Destroy undoes the
 * subscriptions and removes the map.
 */
using UnityEngine;

public class MapManager : MonoBehaviour, IEventManagerListener, IPlayerStateListener {

	public MapViewController map; 
	private bool mIsBlocked = false;

	private void Awake()
	{
        Vector3 p = Manager.instance.mapCamera.transform.position;
        // Keeps the camera's depth but centres it at x and y zero; the fx camera gets the same
        // position and size, so both render the same view.
        Vector3 nP = new Vector3(0f, 0f, p.z);

        Manager.instance.mainCamera.gameObject.SetActive(false);
        Manager.instance.mapCamera.gameObject.SetActive(true);

        Manager.instance.mapCamera.transform.position = nP;
        Manager.instance.fxCamera.transform.position = nP;

        Manager.instance.mapCamera.orthographicSize = OrthoSizeCalculator.OrthoSize;
        Manager.instance.fxCamera.orthographicSize = Manager.instance.mapCamera.orthographicSize;

        map = (Instantiate(Resources.Load("Prefabs/Map")) as GameObject).GetComponent<MapViewController>();

        map.gameObject.transform.position = Vector3.zero;
        map.messageReciever = this.gameObject;

        foreach (IslandViewController ivc in map.islandViewControllers) {
            Island islandForView = null;
            Configuration.TryGetIsland(ivc.islandKey, out islandForView);

            // model can be null when no island matches the key; OnIslandSelected and
            // OnLevelSelected(int, int) skip such views.
            ivc.model = islandForView;
            ivc.PrepareView();
            ivc.gameObject.SetActive(true);
        }

        // Listeners are registered before the camera move so island and state updates are not
        // missed; Destroy removes both.
        PlayerManager.instance.AddStateListener(this);
        EventManager.instance.AddListener(this);

        //установка камеры на елемент
        int openIslandId = Manager.instance.GetLastPlayedIslandId();

        //условие актуально если игрок еще не играл в игру
        if (openIslandId == 0) {
            openIslandId = Manager.instance.GetLastOpenedIslandId(false);
        }

        // Uses the false form of MoveToIsland, while ScrollToIsland uses true.
        map.MoveToIsland(openIslandId, false);
        RecalculateMapBlockPosition();
        //конец установки
    }

    private void Start()
    {
        // Start runs after every Awake, so GUIManager is told only once the map and island views
        // exist.
        GUIManager.instance.OnMapLoaded();
    }

    /// <summary>
    /// Ignored while BlockActivity is in effect; otherwise only the level id is passed on.
    /// </summary>
    private void OnLevelSelected(LevelView lvc)
    {
        if (mIsBlocked) {
            return;
        }

        GUIManager.instance.LevelSelected(lvc.model.Id);
    }

	private void OnIslandSelected(IslandViewController ivc){
        if (mIsBlocked) {
            return;
        }

        if (ivc == null || ivc.model == null)
            return;

        GUIManager.instance.OnIslandSelected(ivc.model);
    }

	public void SetBlurEnabled(bool isEnabled, bool isEnableRightNow)
	{
		if (map == null) {
			return;
		}

        map.SetEnabled(isEnabled, isEnableRightNow);
	}

    /// <summary>
    /// Turns the map camera's BlurEffect on or off, and does nothing when the camera has none.
    /// </summary>
    private void CanEnableBlur(bool canEnable)
    {
        BlurEffect blur = Manager.instance.mapCamera.GetComponent<BlurEffect>();
        if (blur == null) {
            return;
        }

        blur.enabled = canEnable;
    }

    public void ScrollToIsland(int islandId, System.Action callback = null)
    {
        map.MoveToIsland(islandId, true, callback);
    }

    public void ShowKeyGiving(int islandId, System.Action callback)
    {
        map.ShowKeyGiving(islandId, callback);
    }

    public void ScrollWithKeyToPaywall(System.Action callback)
    {
        map.ScrollWithKeyToPaywall(callback);
    }

    /// <summary>
    /// Animates the level in the first island view whose model id matches. Destroyed views and
    /// views without a model are skipped, and an unknown island id does nothing.
    /// </summary>
    public void OnLevelSelected(int islandId,int levelId)
    {
        foreach (IslandViewController ivc in map.islandViewControllers) {
            if (!ivc) continue;
            if (ivc.model == null) continue;
            if (ivc.model.id != islandId) continue;

            ivc.AnimateLevelViewWithId(levelId);
            break;
        }
    }

    /// <summary>
    /// Unsubscribes from player state and events before destroying the map and this component.
    /// </summary>
    public void Destroy()
    {
        PlayerManager.instance.RemoveStateListener(this);
        EventManager.instance.RemoveListener(this);
        // Calls with an argument resolve to UnityEngine.Object.Destroy, not to this method; Unity
        // carries them out at the end of the frame.
        Destroy(map.gameObject);
        Destroy(this);
    }

    private void RecalculateMapBlockPosition()
    {
        float value = PlayerManager.instance.state.MapBlockPosition;

        map.SetMapBlockPosition(value);
    }

    #region EventManager implementation
    public void OnUpdateLiveTime () {
    }

    public void OnLivesUpdated () {
    }

    public void OnMoneyUpdated(){
    }

    /// <summary>
    /// Re-reads the block position from player state, then redraws every island view.
    /// </summary>
    public void OnIslandOpened(bool justOpened)
    {
        RecalculateMapBlockPosition();

        foreach  (IslandViewController ivc in map.islandViewControllers) {
			ivc.UpdateView ();
		}
	}

	public void OnLevelOpened(){
        foreach (IslandViewController ivc in map.islandViewControllers) {
			ivc.UpdateView ();
		}
	}

	public void OnLevelCompleted (int levelID, int completeTryCount) {
	}

	public void OnUpdateRoulleteTimerEvent (System.DateTime newRoulleteCreateTime) {
	}

	public void OnRoulleteOpenEvent () {

	}

	public void OnSpellUpdatedEvent(int spellId){
    }

    /// <summary>
    /// While blocked, both selection handlers return early and map dragging is off until
    /// UnblockActivity is called.
    /// </summary>
    public void BlockActivity()
    {
        mIsBlocked = true;
        map.dragBlocked = true;
    }

    public void UnblockActivity()
    {
        mIsBlocked = false;
        map.dragBlocked = false;
    }

    #endregion
}
