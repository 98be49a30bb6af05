// The research and engineers screens' scene data and the next-era card's parts: the research screen's
// scroll and its upgrade prefab (the card UIUpgradesScreenVisualManager.SpawnUpgrades instantiates), the
// engineers screen's texts with their parameters and its reset button, the headers' titles, and the
// next-era card's labels.
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static partial class Scenes
{
    static partial void FillResearchAndEngineers(Scene scene)
    {
        FillResearchScreen(Get<UIUpgradesScreenVisualManager>(scene));
        FillEngineersScreen(Get<UIEngineersScreenManager>(scene));
        // The card is the UINextEraVisualItem that FillMainUI adds under the prefab. true also
        // finds it while the prefab is inactive, and without it the card is null.
        FillNextEraCard(Get<GameObject>(Get<UIBuildingsScreenVisualManager>(scene), "nextWorldButtonPrefab").GetComponentInChildren<UINextEraVisualItem>(true));
    }

    // The research screen: the scroll (its input on the scroll rect's object, the list's content inside it)
    // and the upgrade card: a sized holder whose child UpgradeVisualItem is the card, its name text
    // localized with the level parameter, its target text, and its buy button with the cost.
    private static void FillResearchScreen(UIUpgradesScreenVisualManager screen)
    {
        HeaderTitle(Get<UIUpgradesScreenHeaderVisualManager>(screen, "headerVisualManager"), "Screens/Research");

        var scroll = Get<UIScrollRectDisabledUnityInput>(screen, "scrollRect");
        // The loader's input object is destroyed at the end of the frame. Its replacement sits on
        // the scroll rect's own object.
        Object.Destroy(Get<UIScrollRectInput>(screen, "scrollRectInput").gameObject);
        Set(screen, "scrollRectInput", scroll.gameObject.AddComponent<UIScrollRectInput>());
        var content = Get<RectTransform>(screen, "contentRect");
        // The list content moves under the scroll and becomes its content, with the waterfall
        // inside it, so both scroll together.
        content.SetParent(scroll.transform, false);
        scroll.content = content;
        Get<Transform>(screen, "waterfall").SetParent(content, false);

        var prefab = Get<GameObject>(screen, "upgradePrefab");
        prefab.AddComponent<RectTransform>();
        // As with the building card, the holder carries the size and the card goes under it.
        prefab.AddComponent<RatioRectSize>();
        var item = Child(prefab, "UpgradeVisualItem", typeof(RectTransform), typeof(UpgradeVisualItem)).GetComponent<UpgradeVisualItem>();
        // TextMeshProUGUI requires a RectTransform, so Unity adds one though none is listed. The
        // name text, its Localize and its level parameters share one object.
        var name = Child(item.gameObject, "nameText", typeof(TextMeshProUGUI), typeof(Localize), typeof(LocalizationParamsManager));
        Set(item, "nameText", name.GetComponent<TextMeshProUGUI>());
        Set(item, "localizeName", name.GetComponent<Localize>());
        Set(item, "nameTextLevelParams", name.GetComponent<LocalizationParamsManager>());
        var target = Child(item.gameObject, "targetNameText", typeof(TextMeshProUGUI), typeof(Localize));
        Set(item, "targetNameText", target.GetComponent<TextMeshProUGUI>());
        Set(item, "localizeTarget", target.GetComponent<Localize>());
        var buy = Child(item.gameObject, "buyButton", typeof(RectTransform), typeof(UIUpgradeButtonController));
        var buyController = buy.GetComponent<UIUpgradeButtonController>();
        Set(buyController, "uI3DButtonVisuals", Button3D(buy, buyController.OnBuyButtonClicked));
        Set(item, "upgradeButtonController", buyController);
    }

    // The engineers screen: each text shows its term with the parameter the screen sets (the parameters
    // sit on the text's object), the reset explanation, and the reset button, which opens the reset popup.
    private static void FillEngineersScreen(UIEngineersScreenManager screen)
    {
        // The screen has no header field to fill, so the header object is made here.
        HeaderTitle(Child(screen.gameObject, "header", typeof(RectTransform), typeof(UIEngineersScreenHeaderVisualManager)).GetComponent<UIEngineersScreenHeaderVisualManager>(), "Screens/Engineers");

        var visual = Get<UIEngineersScreenVisualManager>(screen, "visualManager");
        // Each call moves the parameters onto the text's own object.
        ResearchParamsText(visual, "engineersCountText", "engineersCountTextParams", "Engineers/Count");
        ResearchParamsText(visual, "bonusEnginersText", "bonusEngineersTextParams", "Engineers/Bonus");
        ResearchParamsText(visual, "resetButtonEngineersText", "resetButtonEngineersTextParams", "Engineers/AfterReset");
        ResearchParamsText(visual, "resetButtonBonusText", "resetButtonBonusTextParams", "Engineers/BonusAfterReset");
        ResearchLocalized(Get<TextMeshProUGUI>(visual, "resetText").gameObject, "Engineers/ResetText");

        // the reset button: its object carries the button, its click animation and its visuals
        var resetButton = Get<UIOrange3DButtonVisuals>(visual, "resetButtonVisuals");
        var animation = resetButton.GetComponent<Button3DClickAnimationController>();
        // The loader's animation and button must each sit on an object of their own, since those
        // objects are destroyed whole. Destroy waits until the frame ends, so they still answer
        // here.
        Object.Destroy(Get<Button3DClickAnimationController>(resetButton, "buttonAnimationController").gameObject);
        Set(resetButton, "buttonAnimationController", animation);
        Object.Destroy(Get<ButtonWithPressedState>(animation, "button").gameObject);
        // The reset button's object now carries the button, the animation and the visuals, linked
        // to one another.
        var button = resetButton.gameObject.AddComponent<ButtonWithPressedState>();
        Set(animation, "button", button);
        button.onClick.AddListener(screen.OnResetButton);
        ResearchLocalized(Child(resetButton.gameObject, "Text", typeof(TextMeshProUGUI)), "Buttons/Reset");
    }

    // The next-era card: its title (the next era's name), the "advance" and "or" labels, and the labels of
    // its two buttons: advance at the full cost, jump now after a video at the reduced one.
    private static void FillNextEraCard(UINextEraVisualItem card)
    {
        var title = ResearchText(card, "title");
        // No term is given because the card sets its title's term itself.
        Set(card, "localizeTitle", ResearchLocalized(title, null));
        ResearchLocalized(ResearchText(card, "advanceText"), "NextEra/Advance");
        ResearchLocalized(ResearchText(card, "orText"), "NextEra/Or");
        var nextEra = Child(card.gameObject, "nextEraButtonController", typeof(RectTransform), typeof(NextEraButtonController));
        Set(card, "nextEraButtonController", nextEra.GetComponent<NextEraButtonController>());
        Set(nextEra.GetComponent<NextEraButtonController>(), "uI3DButtonVisuals", Button3D(nextEra, card.OnAdvanceToNextEraButton));
        ResearchLocalized(Child(nextEra, "Text", typeof(TextMeshProUGUI)), "NextEra/AdvanceButton");
        var jumpNow = Child(card.gameObject, "jumpNowButtonController", typeof(RectTransform), typeof(JumpNowButtonController));
        Set(card, "jumpNowButtonController", jumpNow.GetComponent<JumpNowButtonController>());
        Set(jumpNow.GetComponent<JumpNowButtonController>(), "uI3DButtonVisuals", Button3D(jumpNow, card.OnJumpNowToNextEraButton));
        ResearchLocalized(Child(jumpNow, "Text", typeof(TextMeshProUGUI)), "NextEra/JumpNow");
        // TextMesh Pro's sprite tag shows sprite 0 of the text's sprite asset.
        ResearchText(jumpNow.GetComponent<JumpNowButtonController>(), "icon").GetComponent<TextMeshProUGUI>().text = "<sprite index=0>";
        // the picture of the next era, the theme's teaser
        Child(card.gameObject, "teaser", typeof(RectTransform), typeof(UINextEraTeaserVisualController));
    }

    // A screen header's title and its shadow, both showing the screen's name.
    private static void HeaderTitle(Component header, string term)
    {
        ResearchLocalized(ResearchText(header, "title"), term);
        ResearchLocalized(ResearchText(header, "titleShadow"), term);
    }

    // The object of a text field, made as the loader would make it where the field is not filled yet.
    private static GameObject ResearchText(Component owner, string field)
    {
        var text = Get<TextMeshProUGUI>(owner, field);
        // Unity's == also treats a destroyed text as null, so such a field is remade too.
        if (text == null)
            Set(owner, field, text = Child(owner.gameObject, field, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
        return text.gameObject;
    }

    // A text with its parameters on its own object, in place of the separate object the loader made for them.
    private static void ResearchParamsText(Component visual, string textField, string paramsField, string term)
    {
        var text = Get<TextMeshProUGUI>(visual, textField).gameObject;
        ResearchLocalized(text, term);
        // The loader's parameters must sit on an object of their own, since that object is
        // destroyed whole at the end of the frame.
        Object.Destroy(Get<LocalizationParamsManager>(visual, paramsField).gameObject);
        Set(visual, paramsField, text.AddComponent<LocalizationParamsManager>());
    }

    private static Localize ResearchLocalized(GameObject text, string term)
    {
        // Reuses a Localize already there. A null term leaves the current term as it is.
        var localize = GetOrAdd<Localize>(text);
        if (term != null)
            localize.mTerm = term;
        return localize;
    }
}
