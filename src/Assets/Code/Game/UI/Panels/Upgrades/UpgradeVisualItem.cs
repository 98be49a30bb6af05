/*
 * Renders one row of the upgrades list: a localized name and target, a bonus percentage, a live 3D
 * preview and a buy button. Init picks the target label and the screen upgrade whose camera
 * supplies the preview, fills the LEVEL name parameter, and initializes the child buy button
 * controller. OnDisplay and OnHide acquire and return a pooled render texture that the preview
 * camera draws into; OnDestroy also returns it. RefreshPreviewIfNotWorking copes with the camera
 * being retargeted to another texture.
 */
using I2.Loc;
using IdleCore;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeVisualItem : UIRefreshableItem
{
    [SerializeField]
    [Required]
    private TMPro.TextMeshProUGUI nameText;
    [SerializeField]
    [Required]
    private TMPro.TextMeshProUGUI bonusText;
    [SerializeField]
    [Required]
    private TMPro.TextMeshProUGUI targetNameText;
    [SerializeField]
    [Required]
    private Image bg;
    [Required]
    [SerializeField]
    private Image iconBG;
    [SerializeField]
    [Required]
    private RawImage modelTexture;
    [SerializeField]
    [Required]
    private RectTransform modelTextureRect;
    [SerializeField]
    [Required]
    private UIUpgradeButtonController upgradeButtonController;

    [SerializeField]
    [Required]
    private Localize localizeName;
    [SerializeField]
    [Required]
    private Localize localizeTarget;

    [SerializeField]
    [Required]
    private LocalizationParamsManager nameTextLevelParams;

    private Upgrade upgradeInfo;
    private RenderTexture modelRenderTexture;
    private ScreenUpgrade upgrade;
    private float contentWidth;

    /// <summary>
    /// Building upgrades above this level get a numeric LEVEL parameter in their name.
    /// </summary>
    const int MAX_LOCALIZED_UPGRADE_LEVEL = 3;

    public Upgrade UpgradeInfo { get { return upgradeInfo; } }

    public void Init(string name, Upgrade upgradeInfo, float contentWidth)
    {
        int worldID = CachedPlayerData.WorldID;

        this.upgradeInfo = upgradeInfo;
        this.contentWidth = contentWidth;

        localizeName.SetTerm(TermManager.GetUpgradeNameTerm(name, upgradeInfo.Level));
        switch (upgradeInfo.Type)
        {
            case UpgradeType.BuildingIncomeUpgrade:
                // TargetID modulo 10 selects the building's visual info entry; for example,
                // TargetID 13 picks entry 3.
                localizeTarget.SetTerm(TermManager.GetTitleTermFor(DBs.BuildingsVisualInfoDB(worldID).Infos[upgradeInfo.TargetID % 10].Name));
                // The preview comes from the screen upgrade at TargetID modulo 5, so IDs 3, 8 and
                // 13 share one preview. The vehicle case uses slot 5. Other types change neither
                // the label nor upgrade.
                upgrade = Singleton<ScreenElementsController>.Instance.GetUpgrade(upgradeInfo.TargetID % 5);
                break;
            case UpgradeType.CashIncomeUpgrade:
                localizeTarget.SetTerm(TermManager.AllVehicles);
                upgrade = Singleton<ScreenElementsController>.Instance.GetUpgrade(5);
                break;
        }

        if (upgradeInfo.Level > MAX_LOCALIZED_UPGRADE_LEVEL && upgradeInfo.Type == UpgradeType.BuildingIncomeUpgrade)
        {
            // For example, Level 5 gives 5 − 3 + 1 = 3, and Level 4 gives 2.
            nameTextLevelParams.SetParameterValue("LEVEL", (upgradeInfo.Level - MAX_LOCALIZED_UPGRADE_LEVEL + 1).ToString(), true);
        }
        else
        {
            // Lower levels and non-building upgrades clear the parameter.
            nameTextLevelParams.SetParameterValue("LEVEL", string.Empty, true);
        }

        upgradeButtonController.Init(upgradeInfo);
    }

    public UIUpgradeButtonController GetBuyButton()
    {
        return upgradeButtonController;
    }

    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
        nameText.color = theme.UpgradesScreenElemNameTextColor;
        targetNameText.color = theme.UpgradesScreenElemTargetTextColor;
        bg.color = theme.UpgradesScreenElemBg;
        iconBG.color = theme.UpgradesScreenIconBg;
        // Builds rich text with the main color on "+ N" and the secondary color on "%". An
        // UpgradeMultiplier of 0.5 reads "+ 50%".
        bonusText.text = $"<color=#{ColorUtility.ToHtmlStringRGBA(theme.UpgradesScreenBonusTextMainColor)}>+ {(DBs.CommonSettings.UpgradeMultiplier * 100).ToString()}<color=#{ColorUtility.ToHtmlStringRGBA(theme.UpgradesScreenBonusTextSecondaryColor)}>%";
    }

    private bool CanAfford()
    {
        Cash playerCash = Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentCash();
        return playerCash.HasAmmount(upgradeInfo.NextLevelCost);
    }

    private void TryCreateModelTexture()
    {
        // Uses the same sizing as the shop items, but takes the width passed to Init instead of a
        // measured rect. Init must run first so that upgrade points at the preview camera.
        Vector2Int size = CommonMethods.GetRenderTextureSize((contentWidth * 0.265f - 20), modelTextureRect.rect.size.y);
        modelRenderTexture = Singleton<RenderTexturesPool>.Instance.Acquire(size, "upgrade_item");
        upgrade.Camera.targetTexture = modelRenderTexture;
        modelTexture.texture = modelRenderTexture;
    }

    public void OnDisplay()
    {
        TryCreateModelTexture();
    }

    public void OnHide()
    {
        ReturnModelTexture();
    }

    private void OnDestroy()
    {
        ReturnModelTexture();
    }

    private void ReturnModelTexture()
    {
        if (modelRenderTexture != null)
        {
            Singleton<RenderTexturesPool>.Instance.Return(modelRenderTexture);
            modelRenderTexture = null;
            modelTexture.texture = null;
            // upgrade stays null if Init never matched a type, so the camera reset is guarded.
            if (upgrade != null)
            {
                upgrade.Camera.targetTexture = null;
            }
        }
    }

    /// <summary>
    /// If the camera's target is no longer this item's texture, another user has taken the camera.
    /// The item then returns its own texture and shows whatever the camera now renders into, so the
    /// preview keeps working. Afterwards modelRenderTexture is null, so a later ReturnModelTexture
    /// leaves the camera's target untouched.
    /// </summary>
    public void RefreshPreviewIfNotWorking()
    {
        if (modelRenderTexture != null && upgrade != null)
        {
            if (upgrade.Camera.targetTexture != modelRenderTexture)
            {
                Singleton<RenderTexturesPool>.Instance.Return(modelRenderTexture);
                modelRenderTexture = null;
                modelTexture.texture = upgrade.Camera.targetTexture;
            }
        }
    }
}
