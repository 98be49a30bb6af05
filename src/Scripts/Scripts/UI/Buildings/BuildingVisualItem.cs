/*
 * Shows one building's card and keeps it in step with the economy core. Init binds the card to a
 * BuildingVisualInfo and wires its child controllers. RefreshBuildingState pushes the bought
 * state, level bars and income into them, and LateUpdate repaints the income every frame once Init
 * has run. OnDisplay and OnHide pair up around a pooled RenderTexture: displaying borrows one and
 * points the building's plane camera at it, and hiding detaches the camera and returns the
 * texture. Init must come before anything that reads BuildingID, and the plane is picked by
 * BuildingID % 10, so IDs ten apart share a plane.
 */
using I2.Loc;
using IdleCore;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A building's card on the buildings screen: its name, levels bars, income and its progress, the buy/upgrade
/// button, the story note and the picture of its plane, rendered by the plane's camera while the card is shown
/// </summary>
public class BuildingVisualItem : UIRefreshableItem
{
    [SerializeField, Required] private Localize localizeName;
    [SerializeField, Required] private TextMeshProUGUI incomeText;
    [SerializeField, Required] private Image incomeProgressFill;
    [SerializeField, Required] private Image bg;
    [SerializeField, Required] private Button buyButton;
    [SerializeField, Required] private BuildingUpgradeButtonController upgradeButtonController;
    [SerializeField, Required] private BuildingVisualItemSideBarsController sideBarsController;
    [SerializeField, Required] private BuildingVisualItemSpeedUpTextController speedUpTextController;
    [SerializeField, Required] private UILockedPlaneBG lockedPlaneBG;
    [SerializeField, Required] private StoryNoteController storyNoteController;
    [SerializeField, Required] private RawImage planeTexture;
    [SerializeField, Required] private RectTransform planeTextureRect;

    /// <summary>
    /// Null until Init; BuildingID, and so every member built on it, throws until then, which is
    /// why LateUpdate checks it.
    /// </summary>
    private BuildingVisualInfo info;
    /// <summary>
    /// Non-null exactly while the card holds a pooled texture, from OnDisplay to OnHide, and it
    /// doubles as the shown flag that stops a second acquire or a second return.
    /// </summary>
    private RenderTexture planeRenderTexture;

    public int BuildingID => info.BuildingID;

    public int BuildingLevel => Singleton<IdleCoreManager>.Instance.UIReader.GetBuildingLevel(BuildingID);

    /// <summary>
    /// Level 0 means not bought; any positive level counts as bought.
    /// </summary>
    private bool IsBought => BuildingLevel > 0;

    public void Init(BuildingVisualInfo info)
    {
        this.info = info;
        localizeName.SetTerm(TermManager.GetTitleTermFor(info.Name));
        upgradeButtonController.Init(BuildingID);
        sideBarsController.Init(this);
        storyNoteController.Init(BuildingID);
        buyButton.onClick.AddListener(OnBuyButtonClicked);
        RefreshBuildingState();
    }

    public void OnBuyButtonClicked()
    {
        // Buying and upgrading are the same core call, sized by the stored multi-buy multiplier;
        // nothing is refreshed here, the card changes only when OnBought or OnUpgraded is called.
        Singleton<IdleCoreManager>.Instance.UIWriter.TryUpgradeBuilding(BuildingID, StoredDataHelper.Buildings.GetCurrentMultiBuyMultiplier());
    }

    public GameObject GetBuyButton()
    {
        return buyButton.gameObject;
    }

    public Vector2Int GetRtSize()
    {
        return CommonMethods.GetRenderTextureSize(planeTextureRect);
    }

    public void OnDisplay()
    {
        OnDisplay(GetRtSize());
    }

    /// <summary>
    /// rtSize lets one measured size serve several cards; the parameterless overload measures this
    /// card's own rect.
    /// </summary>
    public void OnDisplay(Vector2Int rtSize)
    {
        gameObject.SetActive(true);
        RefreshBuildingState();
        // Only the first display after a hide sets up the texture; a repeated OnDisplay just
        // refreshes the state.
        if (planeRenderTexture == null)
        {
            planeRenderTexture = Singleton<RenderTexturesPool>.Instance.Acquire(rtSize, "building_item");
            var plane = Singleton<ScreenElementsController>.Instance.GetPlane(BuildingID % 10);
            plane.Camera.targetTexture = planeRenderTexture;
            planeTexture.texture = planeRenderTexture;
            // The plane is activated only when the building is bought; OnBought activates it
            // later, but only while a texture is held.
            Singleton<ScreenElementsController>.Instance.SetActivePlane(BuildingID % 10, IsBought);
        }
    }

    public void OnHide()
    {
        if (planeRenderTexture != null)
        {
            // The camera is detached before the texture goes back to the pool, so it is not left
            // drawing into it.
            Singleton<ScreenElementsController>.Instance.GetPlane(BuildingID % 10).Camera.targetTexture = null;
            Singleton<RenderTexturesPool>.Instance.Return(planeRenderTexture);
            planeRenderTexture = null;
            planeTexture.texture = null;
        }
        gameObject.SetActive(false);
    }

    public void OnBought()
    {
        lockedPlaneBG.Open(true);
        if (planeRenderTexture != null)
        {
            Singleton<ScreenElementsController>.Instance.SetActivePlane(BuildingID % 10, true);
        }
        RefreshBuildingState();
    }

    public void OnUpgraded()
    {
        // Read before the refresh, so the comparison uses the speed-up threshold that held before
        // this upgrade; reaching or passing it plays the animation.
        int previousSpeedLevel = sideBarsController.NextIncomeSpeedLevel;
        RefreshBuildingState();
        if (BuildingLevel >= previousSpeedLevel)
        {
            speedUpTextController.PlaySpeedUpAnimation();
        }
    }

    public void RefreshOnCloudLoaded()
    {
        RefreshBuildingState();
    }

    private void RefreshBuildingState()
    {
        bool isBought = IsBought;
        if (isBought)
            lockedPlaneBG.Open(false);
        else
            lockedPlaneBG.Close();
        upgradeButtonController.SetBuildingBought(isBought);
        sideBarsController.SetBuildingBought(isBought);
        storyNoteController.SetButtonActive(isBought);
        if (isBought)
            sideBarsController.RefreshLevelsBar();
        // Set even for an unbought building, where the level is 0.
        sideBarsController.SetNextLevelBarImageFill(BuildingLevel);
        RefreshIncome();
    }

    private void RefreshIncome()
    {
        var reader = Singleton<IdleCoreManager>.Instance.UIReader;
        Cash income = reader.GetBuildingIncome(BuildingID);
        incomeText.text = $"{income.ValueAsString().value} {income.ValueAsString().suffix}";
        // An unbought building shows an empty progress bar, and its progress is not asked for.
        incomeProgressFill.fillAmount = IsBought ? (float)reader.GetBuildingIncomeNormalizedProgress(BuildingID, BuildingLevel) : 0;
        upgradeButtonController.RefreshCostVisual();
    }

    /// <summary>
    /// Income and its progress move every frame, so they and the upgrade button's cost are
    /// repainted here for every card that has been through Init.
    /// </summary>
    private void LateUpdate()
    {
        if (info != null)
        {
            RefreshIncome();
        }
    }

    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
        bg.color = theme.ScreenPanelBuildingBg;
        incomeText.color = theme.ScreenPanelUpgradeButtonTextColor;
    }
}
