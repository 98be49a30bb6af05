// The shop's scene data: the in-app manager (its UI, its Unity IAP and dummy store prefabs, the result
// popup, hidden), the shop screen's header and nine cards, one per ShopItemType, each with its texts and its
// buy button (the premium cards' with the gem icon), the daily gift's shine, and the get-gems button by the
// top panel's gems counter.
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static partial class Scenes
{
    static partial void ShopRoots()
    {
        var root = Root("InAppManager", typeof(InAppManager), typeof(InAppManagerUI));
        var manager = root.GetComponent<InAppManager>();
        manager.ui = root.GetComponent<InAppManagerUI>();
        manager.unityIAP = Prefab("InAppManager_UnityIAP", typeof(InAppManager_UnityIAP)).GetComponent<InAppManager_UnityIAP>();
        manager.dummy = Prefab("InAppManager_Dummy", typeof(InAppManager_Dummy)).GetComponent<InAppManager_Dummy>();
    }

    static partial void FillShop(Scene scene)
    {
        var resultPopup = Get<InAppResultPopupUI>(Get<InAppManagerUI>(scene), "resultPopup");
        resultPopup.gameObject.SetActive(false);
        var resultClose = Child(resultPopup.gameObject, "closeButton");
        ShopButton(resultClose, resultPopup.OnCloseButtonClicked);
        PopupBackKey(resultClose);
        PopupDecorations(resultPopup.gameObject);

        var shop = Get<UIShopScreenVisualManager>(scene);
        HeaderTitle(Child(shop.gameObject, "header", typeof(RectTransform), typeof(UIShopScreenHeaderVisualManager)).GetComponent<UIShopScreenHeaderVisualManager>(), "Screens/Shop");
        var scroll = Get<UIScrollRectDisabledUnityInput>(shop, "scrollRect");
        // Indexed by (int)type, so ShopItemType must run from 0 with no gaps. For example, values
        // 0, 1, 3 give a length of 3, and index 3 throws.
        var items = new UIRefreshableItem[Enum.GetValues(typeof(ShopItemType)).Length];
        foreach (ShopItemType type in Enum.GetValues(typeof(ShopItemType)))
        {
            // The card kind follows enum order: values up to Treasure are in-app cards, values up
            // to ClockAccelerator are premium, and the rest are special. Moving a value in
            // ShopItemType changes its card and its controller together.
            var card = type <= ShopItemType.Treasure ? typeof(ShopInAppVisualItemNew)
                : type <= ShopItemType.ClockAccelerator ? typeof(ShopPremiumVisualItemNew) : typeof(SpecialShopElementVisualItemNew);
            var controller = type <= ShopItemType.Treasure ? typeof(UIShopInAppButtonController)
                : type <= ShopItemType.ClockAccelerator ? typeof(UIShopPremiumButtonController) : typeof(UIShopSpecialElementButtonController);
            // Every card type must derive from UIRefreshableItem, or this cast throws.
            items[(int)type] = (UIRefreshableItem)ShopCard(scroll.content.gameObject, type, card, controller);
        }
        Set(shop, "shopItems", items);
        // The daily gift button is the buy button's object, not the card.
        Set(shop, "dailyGiftButton", Get<Component>(items[(int)ShopItemType.DailyGift], "buttonController").gameObject);
        // the gems stack's, time skipper's and clock accelerator's descriptions, in place of the filler's texts
        foreach (var (field, type) in new[] { ("gemsParams", ShopItemType.GemsStack), ("skipperParams", ShopItemType.TimeSkipper), ("acceleratorParams", ShopItemType.ClockAccelerator) })
        {
            // The params object the field held goes; Destroy is deferred to the end of the frame,
            // but the field points at the card's params at once.
            UnityEngine.Object.Destroy(Get<LocalizationParamsManager>(shop, field).gameObject);
            Set(shop, field, CardParams(items[(int)type], "localizeTarget"));
        }

        // the pocket booster's description shows the boost; the extra engineers' the engineers a reset would give
        Set(Get<UIShopPremiumButtonController>(items[(int)ShopItemType.PocketBooster], "buttonController"), "description", CardParams(items[(int)ShopItemType.PocketBooster], "localizeTarget"));
        Set(items[(int)ShopItemType.ExtraEnginners], "paramsManager", CardParams(items[(int)ShopItemType.ExtraEnginners], "localizeTarget"));

        // the daily gift's description says when the next gift comes, and its card shines while one is ready
        var dailyGift = items[(int)ShopItemType.DailyGift];
        var dailyGiftController = Get<UIShopSpecialElementButtonController>(dailyGift, "buttonController");
        Set(dailyGiftController, "dailyGiftDescLocalize", Get<Localize>(dailyGift, "localizeTarget"));
        Set(dailyGiftController, "dailyGiftTimeParams", CardParams(dailyGift, "localizeTarget"));
        var shine = Child(dailyGift.gameObject, "shiningEffect", typeof(RectTransform), typeof(UIShiningEffectShop));
        Set(shine.GetComponent<UIShiningEffectShop>(), "uiShopSpecialEmenetButtonControler", dailyGiftController);

        // the top panel's gems counter (the main UI's) gets its button that scrolls the shop to the packs
        var gemsPanel = Get<UITopPanelPremiumCurrencyPanelVisualManager>(scene).gameObject;
        var getGems = Child(gemsPanel, "getGemsButton", typeof(RectTransform), typeof(GetGemsButtonController));
        Set(getGems.GetComponent<GetGemsButtonController>(), "shopScrollRect", scroll);
        ShopButton(getGems, getGems.GetComponent<GetGemsButtonController>().OnGetGemsButtonClick);
    }

    // A shop card: its name and description texts (localized, with parameters) and its buy button.
    private static Component ShopCard(GameObject parent, ShopItemType type, Type cardType, Type controllerType)
    {
        var go = Child(parent, type.ToString(), typeof(RectTransform), cardType);
        var card = go.GetComponent(cardType);
        Set(card, "shopItemType", type);
        // For example, Treasure gives the name term "Shop/Treasure" and the description term
        // "Shop/TreasureDesc".
        string term = "Shop/" + type;
        var name = Child(go, "name", typeof(RectTransform), typeof(LocalizationParamsManager));
        name.GetComponent<Localize>().SetTerm(term);
        Set(card, "nameText", name.GetComponent<TextMeshProUGUI>());
        Set(card, "localizeName", name.GetComponent<Localize>());
        var target = Child(go, "target", typeof(RectTransform), typeof(LocalizationParamsManager));
        // The daily gift's description term stays unset here; its controller receives this
        // Localize as dailyGiftDescLocalize.
        if (type != ShopItemType.DailyGift)
            target.GetComponent<Localize>().SetTerm(term + "Desc");
        Set(card, "targetNameText", target.GetComponent<TextMeshProUGUI>());
        Set(card, "localizeTarget", target.GetComponent<Localize>());

        var button = Child(go, "buyButton", typeof(RectTransform), typeof(ButtonWithPressedState), controllerType, typeof(UIOrange3DButtonVisuals));
        // Button3DClickAnimationController is not among the types added above; it is read off the
        // object, so one of the added types must bring it.
        var animation = button.GetComponent<Button3DClickAnimationController>();
        var visuals = button.GetComponent<UIOrange3DButtonVisuals>();
        var controller = button.GetComponent(controllerType);
        Set(animation, "button", button.GetComponent<ButtonWithPressedState>());
        Set(visuals, "buttonAnimationController", animation);
        Set(controller, "uI3DButtonVisuals", visuals);
        if (cardType == typeof(ShopPremiumVisualItemNew))
            GemIcon(visuals, typeof(UIDiamondRefreshableItem));
        Set(card, "buttonController", controller);
        // Bound by name: every controller type needs an instance method OnBuyButtonClicked that
        // takes no arguments and returns void, or CreateDelegate throws while the shop is filled.
        ShopButton(button, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), controller, "OnBuyButtonClicked"));
        return card;
    }

    private static LocalizationParamsManager CardParams(Component card, string localizeField)
    {
        // Reads the params manager beside the Localize that the card field holds; the result is
        // null if that object has none.
        return Get<Localize>(card, localizeField).GetComponent<LocalizationParamsManager>();
    }

    // A button object wired to its handler, as the scene file's onClick entry does.
    private static void ShopButton(GameObject go, UnityAction onClick)
    {
        // A Button already on the object, ButtonWithPressedState or not, is reused; only an object
        // without one gets a new ButtonWithPressedState.
        var button = go.GetComponent<Button>();
        if (button == null)
            button = go.AddComponent<ButtonWithPressedState>();
        button.onClick.AddListener(onClick);
    }
}
