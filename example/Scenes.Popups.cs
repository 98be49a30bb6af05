// The popups' scene data: each popup the popup manager opens, hidden as the scene file saves it, with
// the component the code gets from it, what it shows under its holder with the terms the scene sets,
// and its buttons wired to their handlers; the back key presses a popup's closing button while it is
// shown (a popup with no way out keeps the key) and otherwise opens the quit popup. Each popup's background
// fades in and its frame and screws take the theme's colours and sprites.
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static partial class Scenes
{
    static partial void FillPopups(Scene scene)
    {
        var popups = Get<PopupManager>(scene);

        // EULA: agreeing accepts it; the tutorial it restarts is the scene's one
        var eula = Get<UIEulaPopupManager>(popups, "eulaPopupManager");
        // The loader made its own TutorialController for this field. PopupField destroys that
        // object and points the field at the scene's one.
        PopupField(eula, "tutorialController", Get<Tutorial.TutorialController>(Get<GameSceneBuilder>(scene), "tutorialController"));
        var eulaVisual = Get<UIEulaPopupVisualManager>(eula, "visualManager");
        var eulaHolder = PopupHolder(eulaVisual, "eulaPopup");
        // The EULA can only be agreed to, so the back key is taken and ignored.
        PopupNoBackKey(eulaHolder);
        PopupDecorations(eulaHolder);
        // With no Localize field to set, the text's own Localize only gets the term.
        PopupText(eulaVisual, "title", null, "Popups/Eula/Title");
        PopupText(eulaVisual, "titleShadow", null, "Popups/Eula/Title");
        PopupText(eulaVisual, "descriptionText", null, "Popups/Eula/Text");
        // the text's two links open the terms of service and the privacy policy
        var eulaLinks = Get<TextMeshProUGUI>(eulaVisual, "descriptionText").gameObject.AddComponent<TMPLink>();
        Set(eulaLinks, "m_TextMeshPro", Get<TextMeshProUGUI>(eulaVisual, "descriptionText"));
        Set(eulaLinks, "supportedCommonLinks", new List<TMPLink.LinkEnum> { TMPLink.LinkEnum.terms_of_service, TMPLink.LinkEnum.privacy_policy });
        var userIdObject = Get<GameObject>(eulaVisual, "userIdObject");
        var userIdParams = Get<LocalizationParamsManager>(eulaVisual, "userIdParams");
        // false keeps the parameters' local layout under the user-ID object.
        userIdParams.transform.SetParent(userIdObject.transform, false);
        userIdParams.GetComponent<Localize>().mTerm = "Settings/UserID";
        PopupButton(Get<UIOrange3DButtonVisuals>(eulaVisual, "agreeButton"), eula.OnAgreeButton, "Popups/Eula/Agree");

        // comeback: the offline income, doubled by a video up to three times, then claimed
        var comebackObject = Get<GameObject>(popups, "comebackPopup");
        var comeback = comebackObject.AddComponent<UIComebackPopupVisualController>();
        // Hidden as the scene file saves it. The components added here stay until the popup
        // manager shows it.
        comebackObject.SetActive(false);
        Set(comeback, "titleLocalize", PopupTextChild(comebackObject, comeback, "title"));
        Set(comeback, "titleShadowLocalize", PopupTextChild(comebackObject, comeback, "titleShadow"));
        var firstDescription = PopupTextChild(comebackObject, comeback, "firstDescriptionText");
        Set(comeback, "firstDescriptionLocalize", firstDescription);
        // The parameters sit on the first description's own object, next to the Localize they
        // feed.
        Set(comeback, "localizationParamsManager", firstDescription.gameObject.AddComponent<LocalizationParamsManager>());
        // Only the text field is set, and its Localize is not kept.
        PopupTextChild(comebackObject, comeback, "firstCashText");
        var secondTexts = Child(comebackObject, "secondTextsHolder", typeof(RectTransform));
        Set(comeback, "secondTextsHolder", secondTexts);
        Set(comeback, "secondDescriptionLocalize", PopupTextChild(secondTexts, comeback, "secondDescriptionText"));
        PopupTextChild(secondTexts, comeback, "secondCashText");
        var comebackButtons = Child(comebackObject, "buttonsController", typeof(RectTransform), typeof(UIComebackPopupButtonsVisualController))
            .GetComponent<UIComebackPopupButtonsVisualController>();
        Set(comeback, "buttonsController", comebackButtons);
        // Each call makes a child named after the field and sets both the field and the field plus
        // "3DObject", e.g. yesButton and yesButton3DObject.
        ComebackButton(comebackButtons, "yesButton", comeback.OnDoubleUpButton, "Popups/Comeback/Double");
        ComebackButton(comebackButtons, "noButton", comeback.OnCloseButton, "Popups/No");
        ComebackButton(comebackButtons, "claimButton", comeback.OnClaimButton, "Popups/Comeback/Claim");
        var comebackExit = Child(comebackObject, "popupExitButton", typeof(RectTransform), typeof(Button), typeof(UIPopupExitButton));
        Set(comeback, "popupExitButton", comebackExit.GetComponent<UIPopupExitButton>());
        // The cross, the back key and the no button all run OnCloseButton.
        comebackExit.GetComponent<Button>().onClick.AddListener(comeback.OnCloseButton);
        PopupBackKey(comebackExit);
        PopupDecorations(comebackObject);

        // reset confirmation and, after the reset, the offer of more engineers for a video
        var reset = Get<UIResetPopupManager>(popups, "resetPopupManager");
        var resetVisual = Get<UIResetPopupVisualManager>(reset, "visualManager");
        PopupDecorations(PopupHolder(resetVisual, "resetPopup"));
        PopupText(resetVisual, "title", null, "Popups/Reset/Title");
        PopupText(resetVisual, "titleShadow", null, "Popups/Reset/Title");
        PopupText(resetVisual, "firstText", null, "Popups/Reset/Text1");
        PopupText(resetVisual, "secondText", null, "Popups/Reset/Text2");
        PopupButton(Get<UIOrange3DButtonVisuals>(resetVisual, "yesButton"), reset.OnResetButton, "Popups/Yes");
        PopupButton(Get<UIOrange3DButtonVisuals>(resetVisual, "noButton"), reset.OnCloseButton, "Popups/No");
        // The no button answers the back key, so the key never confirms a reset.
        PopupBackKey(Get<UIOrange3DButtonVisuals>(resetVisual, "noButton").gameObject);

        var resetOffer = Get<UIResetOfferPopupManager>(popups, "resetOfferPopupManager");
        var resetOfferVisual = Get<UIResetOfferPopupVisualManager>(resetOffer, "visualManager");
        PopupDecorations(PopupHolder(resetOfferVisual, "resetOfferPopup"));
        PopupText(resetOfferVisual, "title", null, "Popups/ResetOffer/Title");
        PopupText(resetOfferVisual, "titleShadow", null, "Popups/ResetOffer/Title");
        var offerText = PopupText(resetOfferVisual, "descriptionText", null, "Popups/ResetOffer/Text");
        PopupField(resetOfferVisual, "localizationParamsManager", offerText.gameObject.AddComponent<LocalizationParamsManager>());
        PopupButton(Get<UIOrange3DButtonVisuals>(resetOfferVisual, "videoButton"), resetOffer.OnVideoButton, "Popups/Video");
        PopupButton(Get<UIOrange3DButtonVisuals>(resetOfferVisual, "noButton"), resetOffer.OnCloseButton, "Popups/No");
        PopupBackKey(Get<UIOrange3DButtonVisuals>(resetOfferVisual, "noButton").gameObject);

        // withdrawn consent: the game can only be left
        var withdraw = Get<UIWithdrawConsentPopupManager>(popups, "withdrawConsentPopupManager");
        var withdrawVisual = Get<UIWithdrawConsentPopupVisualManager>(withdraw, "visualManager");
        PopupDecorations(PopupHolder(withdrawVisual, "withdrawConsentPopup"));
        PopupText(withdrawVisual, "title", null, "Popups/WithdrawConsent/Title");
        PopupText(withdrawVisual, "titleShadow", null, "Popups/WithdrawConsent/Title");
        PopupText(withdrawVisual, "descriptionText", null, "Popups/WithdrawConsent/Text");
        PopupButton(Get<UIOrange3DButtonVisuals>(withdrawVisual, "quitButton"), withdraw.OnQuitButton, "Popups/Quit");
        // Quitting is the only way out, so the back key quits too.
        PopupBackKey(Get<UIOrange3DButtonVisuals>(withdrawVisual, "quitButton").gameObject);

        // rate us: rate now or close
        var rateUs = Get<UIRateUsPopupManager>(popups, "rateUsPopupManager");
        var rateUsVisual = Get<UIRateUsPopupVisualManager>(rateUs, "visualManager");
        var rateUsHolder = PopupHolder(rateUsVisual, "rateUsPopup");
        PopupDecorations(rateUsHolder);
        Label(rateUsHolder, "title", "Popups/RateUs/Title");
        PopupButton(Get<UIOrange3DButtonVisuals>(rateUsVisual, "rateNowButton"), rateUs.OnRateNowButton, "Popups/RateUs/RateNow");
        PopupBackKey(PopupPlainButton(rateUsHolder, "closeButton", rateUs.OnCloseButton, "Popups/RateUs/Later"));

        // quit: the popup is the manager's own object; the back key opens it and, while it is shown, cancels it
        var quit = Get<UIQuitPopupManager>(popups, "quitPopupManager");
        // The manager's own object is the popup. It is renamed, given the image the fade uses, and
        // hidden.
        quit.gameObject.name = "quitPopup";
        quit.gameObject.AddComponent<Image>();
        quit.gameObject.SetActive(false);
        PopupDecorations(quit.gameObject);
        Label(quit.gameObject, "title", "Popups/Quit/Title");
        PopupPlainButton(quit.gameObject, "quitButton", quit.OnQuitButton, "Popups/Quit");
        PopupBackKey(PopupPlainButton(quit.gameObject, "cancelButton", quit.OnCancelButton, "Popups/No"));
        // This button sits on the popup manager's object, outside every hidden popup, so it stays
        // shown. It has no label, and its press opens the quit popup.
        PopupBackKey(PopupPlainButton(popups.gameObject, "quitOnBackKey", popups.TryDisplayQuitPopup, null));

        // a building's story note, with the building's 3D model beside it
        var storyObject = Get<GameObject>(popups, "storyNoteInfoPopup");
        var story = storyObject.AddComponent<UIStoryNoteInfoPopupVisualController>();
        storyObject.SetActive(false);
        Set(story, "localizeTitle", PopupTextChild(storyObject, story, "title"));
        PopupTextChild(storyObject, story, "titleShadow");
        var scroll = Child(storyObject, "scrollRectContent", typeof(RectTransform), typeof(UIScrollRectDisabledUnityInput), typeof(UIScrollRectInput));
        Set(story, "scrollRectContent", scroll.GetComponent<UIScrollRectDisabledUnityInput>());
        Set(story, "scrollRectInput", scroll.GetComponent<UIScrollRectInput>());
        // Only the vertical axis is supported, and it scrolls the same scroll rect.
        var verticalScroll = new UIScrollRectInputInfo();
        Set(verticalScroll, "isSupported", true);
        Set(verticalScroll, "scrollRect", scroll.GetComponent<UIScrollRectDisabledUnityInput>());
        Set(scroll.GetComponent<UIScrollRectInput>(), "verticalInfo", verticalScroll);
        Set(story, "localizeDesc", PopupTextChild(scroll, story, "noteText"));
        var model = Child(storyObject, "modelTexture", typeof(RectTransform), typeof(RawImage));
        model.GetComponent<RectTransform>().sizeDelta = new Vector2(512, 512);
        Set(story, "modelTexture", model.GetComponent<RawImage>());
        var storyExit = PopupPlainButton(storyObject, "exitButton", story.OnCloseButton, null);
        Set(story, "exitButtonText", Label(storyExit, "exitButtonText", "Popups/Ok").GetComponent<TextMeshProUGUI>());
        PopupBackKey(storyExit);
        PopupDecorations(storyObject);

        // the popups with no manager of their own: loading, coming soon, the shop's info
        var loading = Get<GameObject>(popups, "loadingPopup");
        loading.AddComponent<Image>();
        loading.SetActive(false);
        Label(loading, "text", "Popups/Loading");
        Set(Child(loading, "arrow", typeof(RectTransform), typeof(Image), typeof(UILoadingArrow)).GetComponent<UILoadingArrow>(), "speed", -360f);
        // The player cannot close the loading popup, so the back key is taken and ignored.
        PopupNoBackKey(loading);
        PopupDecorations(loading);

        var comingSoonObject = Get<GameObject>(popups, "comingSoonPopup");
        var comingSoon = comingSoonObject.AddComponent<UIComingSoonPopup>();
        comingSoonObject.SetActive(false);
        // No term is given because the popup sets both titles itself.
        Set(comingSoon, "localizeTitle", Label(comingSoonObject, "localizeTitle", null));
        Set(comingSoon, "localizeTitleShadow", Label(comingSoonObject, "localizeTitleShadow", null));
        Label(comingSoonObject, "text", "Popups/ComingSoon");
        PopupBackKey(PopupPlainButton(comingSoonObject, "closeButton", comingSoon.OnCloseButton, "Popups/Ok"));
        PopupDecorations(comingSoonObject);

        var shopInfoObject = Get<GameObject>(popups, "shopAndInappPopup");
        var shopInfo = shopInfoObject.AddComponent<UIShopAndInAppPopupVisualController>();
        shopInfoObject.SetActive(false);
        PopupBackKey(PopupPlainButton(shopInfoObject, "closeButton", shopInfo.OnCloseButton, "Popups/Ok"));
        PopupDecorations(shopInfoObject);
    }

    // The popup's content lies under its holder, its background, which the scene saves hidden.
    private static GameObject PopupHolder(Component visual, string name)
    {
        var holder = Get<GameObject>(visual, "holder");
        holder.name = name;
        holder.AddComponent<Image>();
        // The array is taken before any move, so reparenting inside the loop does not change what
        // it visits. true includes inactive children. The visual's own transform fails the parent
        // test.
        foreach (var child in visual.GetComponentsInChildren<Transform>(true))
            if (child.parent == visual.transform && child != holder.transform)
                child.SetParent(holder.transform, false);
        // Hidden last, once everything is under it.
        holder.SetActive(false);
        return holder;
    }

    // A serialized field set to an object of the scene, in place of the one the loader made for it.
    private static void PopupField(object owner, string field, Component value)
    {
        var made = Get<Component>(owner, field);
        // The loader's object is kept when it already is the value's object. Otherwise the whole
        // object and its children go at once, so later lookups in this fill no longer find it. A
        // null value throws here whenever the field was filled.
        if (made != null && made.gameObject != value.gameObject)
            Object.DestroyImmediate(made.gameObject);
        Set(owner, field, value);
    }

    // A text the loader made, with its Localize (the field named, if the code sets its term) on its own object.
    private static Localize PopupText(Component owner, string textField, string localizeField, string term)
    {
        var text = Get<TextMeshProUGUI>(owner, textField);
        // Reuses a Localize already on the text's object, so a text passed twice keeps one.
        var localize = GetOrAdd<Localize>(text.gameObject);
        if (localizeField != null)
            PopupField(owner, localizeField, localize);
        if (term != null)
            localize.mTerm = term;
        return localize;
    }

    // A new text of a popup whose fields the loader fills afterwards, with its Localize on its object.
    private static Localize PopupTextChild(GameObject parent, Component owner, string textField)
    {
        var text = Child(parent, textField, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(Localize));
        Set(owner, textField, text.GetComponent<TextMeshProUGUI>());
        return text.GetComponent<Localize>();
    }

    // A 3D button: its own object carries the button, its click animation and its visuals, and its label.
    private static void PopupButton(UI3DButtonVisuals visuals, UnityAction onClick, string term)
    {
        var button = GetOrAdd<ButtonWithPressedState>(visuals.gameObject);
        var animation = visuals.GetComponent<Button3DClickAnimationController>();
        // The visuals link to the click animation on their own object, and the animation links to
        // the button. Any loader-made object in between is destroyed.
        PopupField(visuals, "buttonAnimationController", animation);
        PopupField(animation, "button", button);
        button.onClick.AddListener(onClick);
        if (term != null)
            Label(visuals.gameObject, "label", term);
    }

    private static void ComebackButton(UIComebackPopupButtonsVisualController buttons, string field, UnityAction onClick, string term)
    {
        var button = Child(buttons.gameObject, field, typeof(RectTransform), typeof(ButtonWithPressedState), typeof(UIOrange3DButtonVisuals));
        Set(buttons, field, button);
        Set(buttons, field + "3DObject", button.GetComponent<UIOrange3DButtonVisuals>());
        PopupButton(button.GetComponent<UIOrange3DButtonVisuals>(), onClick, term);
    }

    private static GameObject PopupPlainButton(GameObject parent, string name, UnityAction onClick, string term)
    {
        var button = Child(parent, name, typeof(RectTransform), typeof(Button));
        button.GetComponent<Button>().onClick.AddListener(onClick);
        if (term != null)
            Label(button, "label", term);
        return button;
    }

    // The back key presses this button while it is shown.
    private static void PopupBackKey(GameObject button)
    {
        // The button must be a Button on this same object, because BackButtonSupport presses it.
        Set(button.AddComponent<BackButtonSupport>(), "button", button.GetComponent<Button>());
    }

    // A popup with no way out takes the back key while it is shown and does nothing with it.
    private static void PopupNoBackKey(GameObject popup)
    {
        var support = popup.AddComponent<BackButtonSupport>();
        // The action's enum type is read from the field itself. Enum.Parse throws if that type has
        // no DoNothing member.
        var action = Field(support, "action");
        action.SetValue(support, System.Enum.Parse(action.FieldType, "DoNothing"));
    }

    // The popup's background (its view's image) fades in when it is shown; its frame and the frame's
    // screws take the theme's colours and sprites.
    private static void PopupDecorations(GameObject popup)
    {
        // The fade shows the popup's own image, with alpha rising up to 0.8 over 0.3 seconds. The
        // curve is a straight line: tangents of 1 at both keys match the slope from (0,0) to
        // (1,1).
        var fade = popup.AddComponent<FadeInOnEnable>();
        // Reuses the Image the holder or popup already has.
        Set(fade, "image", GetOrAdd<Image>(popup));
        Set(fade, "floatMaxAlpha", 0.8f);
        Set(fade, "duration", 0.3f);
        Set(fade, "curve", new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1)));
        var frame = Child(popup, "frame", typeof(RectTransform), typeof(UIPopupRefreshableItem));
        // Four screws, screw0 to screw3, all under the frame.
        for (int i = 0; i < 4; i++)
            Child(frame, "screw" + i, typeof(RectTransform), typeof(Image), typeof(UIScrewRefreshableItem));
    }
}
