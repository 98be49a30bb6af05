/*
 * Keeps a scrollable list of upgrade items in step with the upgrades the core reports as next and
 * not yet unlocked, capped at a configured count. Init builds the first list and hands the scroll
 * view, its background and the first buy button to the tutorial data. Later, upgrade purchases,
 * world changes and cloud loads diff the list against the core through SpawnUpgrades, which
 * destroys items that dropped out and instantiates new ones. Each frame it checks whether any
 * listed upgrade is affordable and, if so, may replay a reminder animation. Enabling or disabling
 * the screen makes the items display or hide.
 */
using IdleCore;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using Tutorial;
using UnityEngine;
using UnityEngine.UI;

public class UIUpgradesScreenVisualManager : UIRefreshableItem
{
    [SerializeField]
    [Required]
    private Transform waterfall;
    [SerializeField]
    [Required]
    private RectTransform contentRect;
    [SerializeField]
    [Required]
    private GameObject upgradePrefab;
    [SerializeField]
    [Required]
    private UIScrollRectDisabledUnityInput scrollRect;
    [SerializeField]
    [Required]
    private UIScrollRectInput scrollRectInput;
    [SerializeField]
    [Required]
    private RotationAnimation actionAnimation;
    [SerializeField]
    [Required]
    private Image bg;
    [SerializeField]
    [Required]
    private Image bgPattern;
    [SerializeField]
    [Required]
    private UIUpgradesScreenHeaderVisualManager headerVisualManager;

    /// <summary>
    /// Each entry is a component inside an instantiated prefab, and removal destroys that
    /// component's parent GameObject.
    /// </summary>
    private List<UpgradeVisualItem> currentUpgrades = new List<UpgradeVisualItem>();

    private bool actionAvailable;
    /// <summary>
    /// Holds the default DateTime until the first reminder animation ends, so the first affordable
    /// moment passes the delay check at once.
    /// </summary>
    private DateTime lastActionAnimationTime;
    /// <summary>
    /// Set by a world reset and cleared by the next world change, so that change rebuilds the list
    /// from scratch instead of diffing it.
    /// </summary>
    private bool wasResetCalled;
    private TutorialData tutorialData;

    /// <summary>
    /// tutorialData is stored before InitScreenListElements runs, because that method writes
    /// FirstResearchButton into it.
    /// </summary>
    public void Init(TutorialData tutorialData)
    {
        scrollRectInput.Init("SCROLL_UPGRADES_HORIZONTAL_POSITION", "SCROLL_UPGRADES_VERTICAL_POSITION");
        this.tutorialData = tutorialData;

        InitScreenListElements();
        tutorialData.researchScrollRect = scrollRect;
        tutorialData.researchScrollRectInput = scrollRectInput;
        tutorialData.ResearchBG = scrollRectInput.GetComponent<RectTransform>();

        PlayerDataCloudBridge.OnCloudLoaded += OnCloudLoaded;
    }

    /// <summary>
    /// The list is torn down and respawned from the loaded data, and the hide and display calls are
    /// made only while the waterfall is active in the hierarchy.
    /// </summary>
    private void OnCloudLoaded()
    {
        if (waterfall.gameObject.activeInHierarchy)
        {
            HideElements();
        }

        ClearItems();
        InitScreenListElements();

        if (waterfall.gameObject.activeInHierarchy)
        {
            DisplayElements();
        }

        RefreshPreviews();
    }

    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
        bg.color = theme.ScrenPanelBg;
        bgPattern.sprite = theme.StandardBannerPattern;
    }

    private void Awake()
    {
        CoreEventsUnityImpl.OnUpgradeBoughtAction += OnUpgradeBought;
        actionAnimation.OnAnimationEnd += OnActioAnimationEnd;

        CoreEventsUnityImpl.OnWorldChangedAction += OnWorldChanged;
        CoreEventsUnityImpl.OnWorldResetAction += OnWorldResetAction;
    }

    private void OnDestroy()
    {
        CoreEventsUnityImpl.OnUpgradeBoughtAction -= OnUpgradeBought;
        actionAnimation.OnAnimationEnd -= OnActioAnimationEnd;

        CoreEventsUnityImpl.OnWorldChangedAction -= OnWorldChanged;
        CoreEventsUnityImpl.OnWorldResetAction -= OnWorldResetAction;

        PlayerDataCloudBridge.OnCloudLoaded -= OnCloudLoaded;
    }

    private void Update()
    {
        CheckActionAvailability();
        if (actionAvailable)
        {
            TryDisplayActionReminder();
        }
    }

    private void DisplayElements()
    {
        for (int i = 0; i < currentUpgrades.Count; i++)
        {
            currentUpgrades[i].OnDisplay();
        }
    }

    private void HideElements()
    {
        for (int i = 0; i < currentUpgrades.Count; i++)
        {
            currentUpgrades[i].OnHide();
        }
    }

    private void TryDisplayActionReminder()
    {
        var timeSinceLastAnimation = (DateTime.UtcNow - lastActionAnimationTime).TotalSeconds;
        // The timestamp moves only when an animation ends, so this measures time since the
        // previous run finished. With a delay of 5, a run ending at t allows a restart after t
        // plus 5 seconds.
        if (timeSinceLastAnimation > DBs.CommonSettings.DelayBetweenActionAnimations)
        {
            actionAnimation.StartAnimation(null);
        }
    }

    /// <summary>
    /// The items are diffed rather than cleared, so upgrades still offered by the core keep their
    /// existing objects.
    /// </summary>
    private void OnUpgradeBought(Upgrade upgrade)
    {
        HideElements();
        SpawnUpgrades(DBs.CommonSettings.UpgradesListCount);
        DisplayElements();
        RefreshPreviews();
    }

    private void RefreshPreviews()
    {
        for (int i = 0; i < currentUpgrades.Count; i++)
        {
            currentUpgrades[i].RefreshPreviewIfNotWorking();
        }
    }

    private void OnWorldChanged(int id)
    {
        if (wasResetCalled)
        {
            ClearItems();
            wasResetCalled = false;
        }

        // Without a pending reset, this diffs the current list against the new world's upgrades.
        SpawnUpgrades(DBs.CommonSettings.UpgradesListCount);
    }

    private void OnWorldResetAction(Cash engineersGained)
    {
        wasResetCalled = true;
    }

    private void InitScreenListElements()
    {
        // The object is activated only for the duration of spawning, and its previous activeSelf
        // state is restored afterwards.
        var wasActiveSelf = gameObject.activeSelf;
        if (!wasActiveSelf)
        {
            gameObject.SetActive(true);
        }
        SpawnUpgrades(DBs.CommonSettings.UpgradesListCount);
        gameObject.SetActive(wasActiveSelf);
        // The tutorial gets null when no upgrade could be listed.
        tutorialData.FirstResearchButton = currentUpgrades.Count > 0 ? currentUpgrades[0].GetBuyButton() : null;
    }

    private void OnActioAnimationEnd()
    {
        lastActionAnimationTime = DateTime.UtcNow;
    }

    private void CheckActionAvailability()
    {
        Cash playerCash = Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentCash();
        Cash upgradeCost = (Cash)0;
        actionAvailable = false;

        // The loop stops at the first affordable upgrade. With an empty list, actionAvailable
        // stays false.
        foreach (UpgradeVisualItem item in currentUpgrades)
        {
            upgradeCost = item.UpgradeInfo.NextLevelCost;
            actionAvailable = playerCash.HasAmmount(upgradeCost);
            if (actionAvailable)
            {
                break;
            }
        }
    }

    /// <summary>
    /// The first pass removes items the core no longer returns, and the second appends missing ones
    /// until count is reached. For example, with count 3, items A B C and core list B C D E, A is
    /// removed, D is added and E is skipped.
    /// </summary>
    private void SpawnUpgrades(int count)
    {
        List<UpgradeVisualInfo> infosData = DBs.UpgradesVisualInfoDB(CachedPlayerData.WorldID).Infos;
        List<Upgrade> upgrades = Singleton<IdleCoreManager>.Instance.UIReader.GetNextNotUnlockedUpgrades();

        for (int j = 0; j < currentUpgrades.Count; j++)
        {
            if (upgrades.FirstOrDefault(x => x.IsEqual(currentUpgrades[j].UpgradeInfo)) == null)
            {
                RemoveItemAt(j);
                // the next item has shifted into index j, so it is checked again
                j--;
            }
        }
        for (int i = 0; i < upgrades.Count; i++)
        {
            if (currentUpgrades.FirstOrDefault(x => x.UpgradeInfo.IsEqual(upgrades[i])) == null && currentUpgrades.Count < count)
            {
                UpgradeVisualInfo info;

                if (upgrades[i].Type == UpgradeType.BuildingIncomeUpgrade)
                {
                    // A building income upgrade matches its visual entry by target ID, ignoring
                    // the entry named "ALL". Every other type uses the last entry.
                    info = infosData.Find(x => x.Name != "ALL" && x.TargetID == upgrades[i].TargetID);
                }
                else
                {
                    info = infosData[infosData.Count - 1];
                }

                // An upgrade with no visual info is only logged, so it is looked up again on the
                // next spawn.
                if (info != null)
                {
                    GameObject go = Instantiate(upgradePrefab, waterfall);
                    go.GetComponent<RatioRectSize>().ForceRefresh();
                    UpgradeVisualItem item = go.GetComponentInChildren<UpgradeVisualItem>(true);

                    go.transform.localScale = Vector3.one;
                    currentUpgrades.Add(item);
                    // The width of the content rect is passed so the item can size itself to the
                    // scroll view.
                    item.Init(info.Name, upgrades[i], contentRect.rect.size.x);
                }
                else
                {
                    Debug.Log($"No Info for upgrade: {upgrades[i].TargetID} {upgrades[i].Type}");
                }
            }
        }
    }

    private void RemoveItemAt(int i)
    {
        Destroy(currentUpgrades[i].transform.parent.gameObject);
        // The item is dropped from the list immediately, even though Unity finishes destroying the
        // object later in the frame.
        currentUpgrades.RemoveAt(i);
    }

    private void ClearItems()
    {
        while (currentUpgrades.Count > 0)
        {
            RemoveItemAt(0);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The screen controller is notified only when its singleton exists.
        if (Singleton<ScreenElementsController>.Instance != null)
        {
            Singleton<ScreenElementsController>.Instance.SetUpgradesActive(true);
        }
        DisplayElements();
        RefreshPreviews();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (Singleton<ScreenElementsController>.Instance != null)
        {
            Singleton<ScreenElementsController>.Instance.SetUpgradesActive(false);
        }
        HideElements();
    }
}
