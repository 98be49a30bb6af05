/*
 * Spawns one list entry per building from the current world's visual info DB under the waterfall
 * container, and shows or hides each building as it scrolls in or out of the viewport. Init must
 * run first: it stores the tutorial data, builds the list and subscribes to cloud loads, while
 * Awake subscribes to the core events. A world change, from core events or from a cloud load with
 * a different world ID, destroys and respawns the list. Buy and upgrade events are forwarded to
 * the building with the matching ID. Update checks each frame whether any upgrade is affordable
 * and replays a reminder animation after a configured delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IdleCore;
using Sirenix.OdinInspector;
using UnityEngine.UI;
using Tutorial;

public class UIBuildingsScreenVisualManager : UIRefreshableItem
{
    #region Inspector
    [SerializeField, Required]
    private Transform waterfall;
    [SerializeField, Required]
    private GameObject buildingPrefab;
    [SerializeField, Required]
    private UIScrollRectDisabledUnityInput scrollRect;
    [SerializeField, Required]
    private RectTransform scrollRectTransform;
    [SerializeField, Required]
    private UIScrollRectInput scrollRectInput;
    [SerializeField, Required]
    private GameObject nextWorldButtonPrefab;
    [SerializeField, Required]
    private UIBuildingsScreenHeaderVisualManager headerVisualManager;
    [SerializeField, Required]
    private RotationAnimation actionAnimation;
    [SerializeField, Required]
    private Image bg;
    [SerializeField, Required]
    private Image bgPattern;
    [SerializeField, Required]
    private CanvasScaler canvasScaler;
    #endregion

    #region Local Variables
    private bool actionAvailable;
    private DateTime lastActionAnimationTime;

    /// <summary>
    /// screenElems and buildingsRects share indexes. buildings uses the same indexes for building
    /// entries, but the next-world button is appended only to the other two lists, so they are one
    /// longer when it exists.
    /// </summary>
    private List<GameObject> screenElems = new List<GameObject>();
    private List<BuildingVisualItem> buildings = new List<BuildingVisualItem>();
    private List<RectTransform> buildingsRects = new List<RectTransform>();
    private UINextEraVisualItem nextEraElement;
    private bool wasReset;
    private TutorialData tutorialData;
    /// <summary>
    /// Set after a cloud world change so that the next visibility pass returns at once, once,
    /// leaving the redisplayed items as they are.
    /// </summary>
    bool doNotDeactivateAnyItem;
    /// <summary>
    /// When true, the next visibility pass calls OnDisplay on every visible building, even ones
    /// already active.
    /// </summary>
    bool firstActivationAfterOnEnable = false;

    #region OnCloudLoaded
    /// <summary>
    /// Indexes into buildings recorded before a cloud-triggered respawn; null means no redisplay is
    /// pending.
    /// </summary>
    List<int> activeElementsOnCloudLoaded;
    Vector2Int rtSizeOnCloudLoaded;
    /// <summary>
    /// Last world ID seen, compared against cloud data to tell whether a cloud load switched
    /// worlds.
    /// </summary>
    int cachedCloudWorldID;
    #endregion
    #endregion

    #region API
    /// <summary>
    /// The world's visual info list must be non-empty, because buildings[0] is read here and again
    /// in InitScreenListElements.
    /// </summary>
    public void Init(TutorialData tutorialData)
    {
        this.tutorialData = tutorialData;
        scrollRectInput.Init("SCROLL_BUILDING_HORIZONTAL_POSITION", "SCROLL_BUILDING_VERTICAL_POSITION");
        TryDeactivateScreenElements(Vector2.zero);
        InitScreenListElements();
        tutorialData.FirstBuildingButton = buildings[0].GetBuyButton();
        tutorialData.buildingsScrollRect = scrollRect;
        tutorialData.buildingsScrollRectInput = scrollRectInput;
        tutorialData.BuildingsBG = scrollRectInput.GetComponent<RectTransform>();
        headerVisualManager.Init(tutorialData);
        cachedCloudWorldID = CachedPlayerData.WorldID;
        // Subscribed here rather than in Awake; the matching unsubscribe is in
        // UnregisterDelegates, which runs from OnDestroy.
        PlayerDataCloudBridge.OnCloudLoaded += OnCloudLoaded;
    }

    /// <summary>
    /// On a different world, it snapshots which buildings are showing, rebuilds the list and
    /// redisplays those indexes, at once if the waterfall is active or otherwise in OnEnable. On
    /// the same world, it only refreshes each existing building.
    /// </summary>
    private void OnCloudLoaded()
    {
        bool worldChanged = cachedCloudWorldID != StoredData.CloudData.CommonVariables.WorldID;
        cachedCloudWorldID = StoredData.CloudData.CommonVariables.WorldID;
        if (worldChanged) {
            CollectActiveElements();
            // Read from the old first building before InitScreenListElements destroys it, so the
            // redisplayed items get the size the previous items had.
            rtSizeOnCloudLoaded = buildings[0].GetRtSize();
            InitScreenListElements();
            doNotDeactivateAnyItem = true;
            if (waterfall.gameObject.activeInHierarchy) {
                ActivateElementsActiveOnCLoudLoaded();
            }
        } else {
            RefreshBuildingsOnCloudLoaded();
        }
    }

    void RefreshBuildingsOnCloudLoaded() {
        for (int i = 0; i < buildings.Count; i++) {
            buildings[i].RefreshOnCloudLoaded();
        }
    }

    #endregion

    #region UIRefreshableItem Methods
    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
        bg.color = theme.ScrenPanelBg;
        bgPattern.sprite = theme.StandardBannerPattern;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Keeps an earlier snapshot if one is still pending, so two world changes before a redisplay
    /// reuse the first set of indexes.
    /// </summary>
    void CollectActiveElements() {
        if (activeElementsOnCloudLoaded == null) {
            activeElementsOnCloudLoaded = new List<int>();
            for (int i = 0; i < buildings.Count; i++) {
                // buildingsRects[i] matches buildings[i] because building entries are spawned
                // before the next-world button.
                if (buildings[i].gameObject.activeInHierarchy || IsVisibleInViewport(buildingsRects[i], scrollRectTransform))
                {
                    activeElementsOnCloudLoaded.Add(i);
                }
            }
        }
    }

    /// <summary>
    /// Requires a pending snapshot. Clearing it afterwards stops OnEnable from applying the same
    /// indexes again.
    /// </summary>
    void ActivateElementsActiveOnCLoudLoaded() {
        for (int i = 0; i < activeElementsOnCloudLoaded.Count; i++) {
            buildings[activeElementsOnCloudLoaded[i]].OnDisplay(rtSizeOnCloudLoaded);
        }
        activeElementsOnCloudLoaded = null;
    }

    private void Awake()
    {
        RegisterDelegates();
    }

    private void OnDestroy()
    {
        UnregisterDelegates();
    }

    private void Update()
    {
        // True if the current cash covers any building's upgrade cost at the current multi-buy
        // multiplier; with no buildings, Exists returns false.
        actionAvailable = buildings.Exists(x => Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentCash().HasAmmount(Singleton<IdleCoreManager>.Instance.UIReader.GetBuildingUpgradeCost(x.BuildingID, StoredDataHelper.Buildings.GetCurrentMultiBuyMultiplier())));
        TryDisplayActionReminder();
    }

    /// <summary>
    /// Runs on every scroll change; pos is not read. The first pass hides active buildings that
    /// have left the viewport and collects visible indexes. The second pass displays visible
    /// buildings that are inactive, or all visible ones after an enable or respawn. Entries without
    /// a BuildingVisualItem are skipped.
    /// </summary>
    private void TryDeactivateScreenElements(Vector2 pos)
    {
        if (doNotDeactivateAnyItem) {
            doNotDeactivateAnyItem = false;
            return;
        }
        List<int> visibleItems = new List<int>();
        for (int i = 0; i < screenElems.Count; i++)
        {
            RectTransform itemRT = screenElems[i].GetComponent<RectTransform>();
            bool isVisible = IsVisibleInViewport(buildingsRects[i], scrollRectTransform);
            var building = screenElems[i].GetComponentInChildren<BuildingVisualItem>(true);
            bool wasInitialisedAsBuilding = building != null;
            if (!isVisible && building != null && building.gameObject.activeInHierarchy)
            {
                building.OnHide();
            }
            else if (isVisible)
            {
                visibleItems.Add(i);
            }
        }
        for (int i = 0; i < visibleItems.Count; i++)
        {
            int index = visibleItems[i];
            bool wasVisibleInViewport = IsVisibleInViewport(buildingsRects[index], scrollRectTransform);
            var building = screenElems[index].GetComponentInChildren<BuildingVisualItem>(true);
            bool wasInitialisedAsBuilding = building != null;
            if (wasVisibleInViewport && building != null)
            {
                if (!building.gameObject.activeInHierarchy || firstActivationAfterOnEnable)
                {
                    building.OnDisplay();
                }
            }
        }
        firstActivationAfterOnEnable = false;
    }

    /// <summary>
    /// Checks vertical overlap only, treating each transform's world position as its vertical
    /// centre and scaling rect heights by the canvas scaler's lossy y. Example at scale 1: target
    /// at y 100 with height 40 spans 80 to 120, viewport at y 0 with height 200 spans -100 to 100.
    /// The bottom, 80, is not above 100 and the top, 120, is not below -100, so it is visible.
    /// Partial overlap and touching edges count as visible.
    /// </summary>
    private bool IsVisibleInViewport(RectTransform target, RectTransform viewport)
    {
        var targetHalfHeight = target.rect.height * canvasScaler.transform.lossyScale.y / 2;
        var viewportHalfHeight = viewport.rect.height * canvasScaler.transform.lossyScale.y / 2;
        if (target.position.y - targetHalfHeight > viewport.position.y + viewportHalfHeight)
        {
            return false;
        }

        if (target.position.y + targetHalfHeight < viewport.position.y - viewportHalfHeight)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The layout is rebuilt before scrolling to the top (normalized 1) so that the visibility pass
    /// measures the new entries where they will actually sit.
    /// </summary>
    private void OnWorldChanged(int worldID)
    {
        cachedCloudWorldID = worldID;
        InitScreenListElements();
        // force layout rebuild to avoid scroll anchors coming to the empty top
        LayoutRebuilder.ForceRebuildLayoutImmediate(waterfall.GetComponent<RectTransform>());
        scrollRect.verticalNormalizedPosition = 1;
        TryDeactivateScreenElements(new Vector2(0, 1));
        wasReset = false;
    }

    /// <summary>
    /// Only scrolls back to the top; the respawn comes later, from the world-changed event.
    /// </summary>
    private void OnReset(Cash engineersGained)
    {
        wasReset = true;
        scrollRectInput.SetScrollNormalizedPosition(1);
    }

    /// <summary>
    /// Entries are created in DB order. Destroy is deferred by Unity, so the old objects still
    /// exist for the rest of the frame.
    /// </summary>
    private void InitScreenListElements()
    {
        ClearListBeforeSpawning();

        List<BuildingVisualInfo> infos = DBs.BuildingsVisualInfoDB(CachedPlayerData.WorldID).Infos;

        foreach (BuildingVisualInfo info in infos)
        {
            GameObject go = Instantiate(buildingPrefab, waterfall);
            // Sizes the entry before anything measures its rect, such as the visibility check.
            go.GetComponent<RatioRectSize>().ForceRefresh();
            // Resets the scale to one, whatever scale the prefab carried.
            go.transform.localScale = Vector3.one;
            screenElems.Add(go);
            BuildingVisualItem item = go.GetComponentInChildren<BuildingVisualItem>();
            item.Init(info);
            buildings.Add(item);
            buildingsRects.Add(go.GetComponent<RectTransform>());
        }

        TrySpawnNextWorldButton();
        // The earlier button reference belonged to a destroyed entry, so the tutorial is pointed
        // at the new first building.
        tutorialData.FirstBuildingButton = buildings[0].GetBuyButton();
        firstActivationAfterOnEnable = true;
    }

    private void TrySpawnNextWorldButton()
    {
        // The button exists only when the current world is not the last one. It is appended last,
        // so its index in screenElems equals buildings.Count.
        if (CachedPlayerData.WorldID != DBs.CommonSettings.LastWorldID)
        {
            GameObject go = Instantiate(nextWorldButtonPrefab, waterfall);
            go.transform.localScale = Vector3.one;
            screenElems.Add(go);
            UINextEraVisualItem item = go.GetComponentInChildren<UINextEraVisualItem>();
            item.Init(tutorialData);
            buildingsRects.Add(go.GetComponent<RectTransform>());
            nextEraElement = item;
            }
    }

    /// <summary>
    /// Buildings get OnHide before their objects are destroyed, and all three lists are emptied so
    /// indexes restart at zero.
    /// </summary>
    private void ClearListBeforeSpawning()
    {
        foreach (var item in buildings)
        {
            item.OnHide();
        }
        foreach (var item in screenElems)
        {
            Destroy(item.gameObject);
        }

        screenElems.Clear();
        buildings.Clear();
        buildingsRects.Clear();
    }

    /// <summary>
    /// lastActionAnimationTime starts at DateTime.MinValue, so the first check passes at once.
    /// Afterwards the delay counts from the end of the previous animation, set by
    /// OnActionAnimationEnd.
    /// </summary>
    private void TryDisplayActionReminder()
    {
        if (actionAvailable)
        {
            if ((DateTime.UtcNow - lastActionAnimationTime).TotalSeconds > DBs.CommonSettings.DelayBetweenActionAnimations)
            {
                actionAnimation.StartAnimation(null);
            }
        }
    }

    #region CoreEvents handlers
    /// <summary>
    /// Only the first building with the matching ID is notified.
    /// </summary>
    private void OnBuildingBought(int buildingID)
    {
        for (int i = 0; i < buildings.Count; i++)
        {
            var building = buildings[i];
            if (building.BuildingID == buildingID)
            {
                building.OnBought();
                TryDisplayRateUsPopup();
                break;
            }
        }
    }

    /// <summary>
    /// The flag is cleared whether or not the popup is shown.
    /// </summary>
    private void TryDisplayRateUsPopup()
    {
        if (DeviceData.ShouldDisplayRateUsPopUp)
        {
            PopupManager.Instance.TryDisplayRateUsPopup();
        }
        DeviceData.FirstBuildingUpgradeAfterWorldAdvance = false;
    }

    private void OnBuildingUpgraded(int buildingID)
    {
        for (int i = 0; i < buildings.Count; i++)
        {
            var item = buildings[i];
            if (item.BuildingID == buildingID)
            {
                item.OnUpgraded();
                break;
            }
        }
    }



    private void OnActionAnimationEnd()
    {
        lastActionAnimationTime = DateTime.UtcNow;
    }
    #endregion

    /// <summary>
    /// Registered in Awake and removed in OnDestroy, so buy, upgrade and world events still reach
    /// this object while it is disabled.
    /// </summary>
    private void RegisterDelegates()
    {
        CoreEventsUnityImpl.OnBuildingBoughtAction += OnBuildingBought;
        CoreEventsUnityImpl.OnBuildingUpgradedAction += OnBuildingUpgraded;
        actionAnimation.OnAnimationEnd += OnActionAnimationEnd;
        scrollRect.onValueChanged.AddListener(TryDeactivateScreenElements);
        CoreEventsUnityImpl.OnWorldChangedAction += OnWorldChanged;
        CoreEventsUnityImpl.OnWorldResetAction += OnReset;
    }

    private void UnregisterDelegates()
    {
        CoreEventsUnityImpl.OnBuildingBoughtAction -= OnBuildingBought;
        CoreEventsUnityImpl.OnBuildingUpgradedAction -= OnBuildingUpgraded;
        actionAnimation.OnAnimationEnd -= OnActionAnimationEnd;
        scrollRect.onValueChanged.RemoveListener(TryDeactivateScreenElements);
        CoreEventsUnityImpl.OnWorldChangedAction -= OnWorldChanged;
        CoreEventsUnityImpl.OnWorldResetAction -= OnReset;
        PlayerDataCloudBridge.OnCloudLoaded -= OnCloudLoaded;
    }

    /// <summary>
    /// A cloud redisplay postponed while the screen was hidden is applied here. If that leaves the
    /// skip flag set, the pass below only consumes it.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        if (Singleton<ScreenElementsController>.Instance != null) {
            Singleton<ScreenElementsController>.Instance.SetPlanesActive(true);
        }
        if (activeElementsOnCloudLoaded != null) {
            ActivateElementsActiveOnCLoudLoaded();
        }
        firstActivationAfterOnEnable = true;
        TryDeactivateScreenElements(Vector2.zero);
    }

    /// <summary>
    /// Every building is hidden so that none stays displayed while the screen is off.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        if (Singleton<ScreenElementsController>.Instance != null) {
            Singleton<ScreenElementsController>.Instance.SetPlanesActive(false);
        }
        for (int i = 0; i < buildings.Count; i++)
        {
            buildings[i].OnHide();
        }
    }

    #endregion
}
