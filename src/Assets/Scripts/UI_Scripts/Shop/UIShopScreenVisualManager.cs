/*
 * Sets up the shop screen and culls its items by visibility. Init gives the scroll input two key
 * strings, hands the daily gift button and the scroll objects to TutorialData, and fills localized
 * parameters with gem, skipper and accelerator amounts from RV.RV. It then calls Init on each shop
 * item through IShopItem. A scroll listener registered in Awake runs TryDeactivateScreenElements
 * on each scroll change, calling OnHide on items that leave the viewport and OnDisplay on items
 * that enter it. OnEnable forces a full pass, and OnDisable hides the world elements and every
 * item.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using Tutorial;
using Sirenix.OdinInspector;
using I2.Loc;
using RV;

public class UIShopScreenVisualManager : UIRefreshableItem
{
    #region VARIABLES

    [SerializeField, Required] 
    private Image bg;
    
    [SerializeField, Required] private Image bgPattern;
    
    [SerializeField, Required] 
    private UIScrollRectInput scrollRectInput;
    
    [SerializeField, Required] 
    private GameObject worldElements;

    [SerializeField, Required]
    private UIScrollRectDisabledUnityInput scrollRect;

    /// <summary>
    /// Init casts each entry to IShopItem and OnDisable casts it to UIShopVisualItem, so every
    /// entry is used as both.
    /// </summary>
    [SerializeField, Required] 
    private UIRefreshableItem[] shopItems;

    [SerializeField, Required]
    private GameObject dailyGiftButton;

    [SerializeField, Required]
    private LocalizationParamsManager gemsParams;

    [SerializeField, Required]
    private LocalizationParamsManager acceleratorParams;

    [SerializeField, Required]
    private LocalizationParamsManager skipperParams;

    [SerializeField, Required]
    private CanvasScaler canvasScaler;

    /// <summary>
    /// Set by OnEnable and cleared at the end of the next culling pass, so that one pass calls
    /// OnDisplay on every visible item, even items already active.
    /// </summary>
    private bool onEnableDeactivation;

    #endregion

    #region BASE

    public void Init(TutorialData tutorialData)
    {
        scrollRectInput.Init("SCROLL_SHOP_HORIZONTAL_POSITION", "SCROLL_SHOP_VERTICAL_POSITION");

        tutorialData.DailyGiftButton = dailyGiftButton;
        tutorialData.shopScrollRect = scrollRect;
        tutorialData.shopScrollRectInput = scrollRectInput;
        tutorialData.ShopBG = scrollRectInput.GetComponent<RectTransform>();

        gemsParams.SetParameterValue("BONUS_GEMS", RV.RV.GemsStackPremiumCashAmountToAdd.ToString(), true);
        skipperParams.SetParameterValue("SKIPPER_TIME", RV.RV.TimeSkipperDaysToSkip.ToString(), true);
        acceleratorParams.SetParameterValue("CLOCK_ACCELERATOR_TIME", RV.RV.ClockAcceleratorMinutesToSkip.ToString(), true);

        foreach(var shopItem in shopItems)
        {
            (shopItem as IShopItem).Init();
        }
    }

    public override void InitialSetup()
    {

    }

    protected override void OnEnable()
    {
        base.OnEnable();

        worldElements.SetActive(true);

        onEnableDeactivation = true;

        TryDeactivateScreenElements(Vector2.zero);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if (worldElements != null)
        {
            worldElements.SetActive(false);
        }

        for (int i = 0; i < shopItems.Length; i++)
        {
            (shopItems[i] as UIShopVisualItem).OnHide();
        }
    }

    #endregion

    #region UNITY EVENTS

    private void Awake()
    {
        // Registered in Awake and removed in OnDestroy, so culling follows scroll changes for the
        // object's whole lifetime, not only while it is enabled.
        RegisterDelegates();
    }

    private void OnDestroy()
    {
        UnregisterDelegates();
    }

    #endregion

    #region PUBLIC

    public override void RefreshTheme(UITheme theme)
    {
        //general
        bg.color = theme.ScrenPanelBg;
        bgPattern.sprite = theme.StandardBannerPattern;
    }

    #endregion

    #region PRIVATE

    #region DELEGTRES

    private void RegisterDelegates()
    {
        scrollRect.onValueChanged.AddListener(TryDeactivateScreenElements);
    }

    private void UnregisterDelegates()
    {
        scrollRect.onValueChanged.RemoveListener(TryDeactivateScreenElements);
    }

    #endregion

    /// <summary>
    /// Works in two passes over shopItems. The first calls OnHide on each off-screen item that is
    /// still active in the hierarchy and records the indexes of visible items. The second calls
    /// OnDisplay on a visible item only right after OnEnable or when its GameObject is inactive, so
    /// an item that is already showing is not displayed again on every scroll event.
    /// </summary>
    private void TryDeactivateScreenElements(Vector2 pos)
    {
        var viewport = scrollRect.GetComponent<RectTransform>();

        var activeIndexes = new List<int>();
        for (int i = 0; i < shopItems.Length; i++)
        {
            var item = shopItems[i].GetComponent<RectTransform>();
            var displayed = IsVisibleInViewport(item, viewport);

            var uiItem = (shopItems[i] as UIShopVisualItem);
            if (!displayed && uiItem != null && shopItems[i].gameObject.activeInHierarchy)
            {
                uiItem.OnHide();
            }
            else if (displayed)
            {
                activeIndexes.Add(i);
            }
        }

        for (int i = 0; i < activeIndexes.Count; i++)
        {
            var activeIndex = activeIndexes[i];
            var item = shopItems[activeIndex].GetComponent<RectTransform>();
            var displayed = IsVisibleInViewport(item, viewport);

            var uiItem = (shopItems[activeIndex] as UIShopVisualItem);
            if (displayed && uiItem != null)
            {
                if (onEnableDeactivation || !shopItems[activeIndex].gameObject.activeInHierarchy)
                {
                    uiItem.OnDisplay();
                }
            }
        }

        onEnableDeactivation = false;
    }

    /// <summary>
    /// Tests only the vertical axis. It treats each transform's position as the rect's centre and
    /// extends it by half the rect height, scaled into world units by the canvas scaler's lossy Y
    /// scale. The test fails only when the item lies wholly above or wholly below the viewport.
    /// Example at scale 1: an item at y 100 with height 40 spans 80 to 120, and a viewport at y 0
    /// with height 100 spans -50 to 50. Because 80 &gt; 50, the result is false.
    /// </summary>
    private bool IsVisibleInViewport(RectTransform target, RectTransform viewport)
    {
        float itemHeight = target.rect.height * canvasScaler.transform.lossyScale.y * 0.5f;
        float viewportHeight = viewport.rect.height * canvasScaler.transform.lossyScale.y * 0.5f;

        if (target.position.y - itemHeight > viewport.position.y + viewportHeight)
        {
            return false;
        }

        if (target.position.y + itemHeight < viewport.position.y - viewportHeight)
        {
            return false;
        }

        return true;
    }

    #endregion
}
