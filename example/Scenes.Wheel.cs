// The fortune wheel's and speed-up's scene data: the fortune wheel screen (its wheel with the pieces, the spin,
// respin and add-hours buttons and their texts), the bottom panel with the wheel bonus timer, and the
// speed-up clock with its popup (its gems button with the gem icon), as the scene file holds them.
using System.Collections.Generic;
using IdleSpaceUI;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static partial class Scenes
{
    static partial void FillWheelAndSpeedUp(Scene scene)
    {
        FillWheelScreen(Get<UIFortuneWheelScreenManager>(scene));
        FillWheelBottomPanel(Get<BookmarksPanel>(scene));
        FillSpeedUpClockAndPopup(scene);
    }

    // The wheel screen: what it shows lies under its holder; the spin button under the spin holder, the
    // respin and add-hours buttons and the bonus timer under the respin holder, which the bonus switches.
    private static void FillWheelScreen(UIFortuneWheelScreenManager wheel)
    {
        var holder = Get<GameObject>(wheel, "holder").transform;
        var visuals = Get<UIFortuneWheelScreenVisuals>(wheel, "visuals");
        var controller = Get<FortuneWheelController>(wheel, "fortuneWheelController");
        var spinHolder = Get<GameObject>(wheel, "spinHolder").transform;
        var respinHolder = Get<GameObject>(wheel, "respinHolder").transform;
        // Transforms are in the list too; a Transform's transform is itself, so all five move
        // under holder.
        foreach (var part in new Component[] { visuals, controller, spinHolder, respinHolder, Get<GameObject>(wheel, "shiningEffect").transform })
            part.transform.SetParent(holder, false);

        // the wheel's pieces around its board, each with its multiplier, the spin's easing, and the input
        // blocker, shown while the wheel turns
        var board = Get<GameObject>(controller, "board");
        var pieces = new List<FortuneWheelPiece>();
        // Eight pieces, named piece0 to piece7 in list order: four with multiplier 2, three with 3
        // and one with 4.
        foreach (int multiplier in new[] { 2, 3, 2, 4, 2, 3, 2, 3 })
        {
            var piece = Child(board, "piece" + pieces.Count, typeof(RectTransform), typeof(FortuneWheelPiece)).GetComponent<FortuneWheelPiece>();
            Set(piece, "multiplier", multiplier);
            pieces.Add(piece);
        }
        Set(controller, "fortuneWheelPieces", pieces);
        // Linear easing: from 0 to 1 with slope 1 at both ends.
        Set(controller, "animationCurve", new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1)));
        Get<GameObject>(controller, "inputBlocker").SetActive(false);

        // the spin button with its label, shadow and icon
        var spin = Get<UIFortuneWheelSpinButtonVisualController>(visuals, "spinButtonController").transform;
        spin.SetParent(spinHolder, false);
        // The spin button's 3D visuals come from its own controller, not from a field of the
        // screen.
        WheelButton(Get<UIOrange3DButtonVisuals>(spin.GetComponent<UIFortuneWheelSpinButtonVisualController>(), "uI3DButtonVisuals"), wheel.OnSpinButton);
        WheelText(visuals, "spinButtonText", null, spin, "spinButtonTextLocalize");
        WheelText(visuals, "spinButtonShadowText", null, spin, "spinButtonShadowTextLocalize");
        WheelText(visuals, "spinButtonIcon", null, spin, "spinButtonIcon");

        // respin and add hours, by video
        var respin = Get<UIOrange3DButtonVisuals>(wheel, "respin3DButtonVisuals");
        respin.transform.SetParent(respinHolder, false);
        WheelButton(respin, wheel.OnRespinButton);
        Label(respin.gameObject, "Text", "FortuneWheel/Respin");
        var addHours = Get<UIOrange3DButtonVisuals>(wheel, "addHours3DButtonVisuals");
        addHours.transform.SetParent(respinHolder, false);
        WheelButton(addHours, wheel.OnAddHoursButton);
        // Its Localize and params fields become one object, and that object gets the term.
        WheelText(visuals, "addHoursButtonText", "FortuneWheel/AddHours", addHours.transform, "addHoursButtonTextLocalize", "addHoursButtonTextParams");
        // The shadow text has only a params field, so its object must already hold a Localize for
        // the term to be set.
        WheelText(visuals, "addHoursButtonShadowText", "FortuneWheel/AddHours", addHours.transform, "addHoursButtonShadowTextParams");

        // the bonus time left; its term is set by the visuals
        WheelText(visuals, "timerText", null, respinHolder, "timerText", "timerTextLocalize", "timerTextParams");
    }

    // The bottom panel (the bookmarks' bar) with the wheel bonus timer, which it shows while the bonus runs.
    private static void FillWheelBottomPanel(BookmarksPanel bookmarks)
    {
        var panel = Child(bookmarks.gameObject, "bottomPanel", typeof(RectTransform), typeof(UIBottomPanelVisualManager));
        var timer = Child(panel, "timerController", typeof(RectTransform), typeof(UIFortuneWheelTimerVisualController)).GetComponent<UIFortuneWheelTimerVisualController>();
        var text = Child(timer.gameObject, "timerText", typeof(RectTransform), typeof(TextMeshProUGUI), typeof(Localize), typeof(LocalizationParamsManager));
        text.GetComponent<Localize>().mTerm = "FortuneWheel/BottomTimer";
        Set(timer, "timerText", text.GetComponent<TextMeshProUGUI>());
        Set(timer, "timerTextParams", text.GetComponent<LocalizationParamsManager>());
        Set(panel.GetComponent<UIBottomPanelVisualManager>(), "timerController", timer);
    }

    // The speed-up clock, shown over the buildings and research screens, opens the speed-up popup: its
    // description, and its free, video and gems buttons (the gems one shows the price) and its close button.
    private static void FillSpeedUpClockAndPopup(Scene scene)
    {
        var speedUp = Get<UISpeedUpManager>(scene);
        var clock = Get<UISpeedUpVisualManager>(speedUp, "visualManager");
        Get<GameObject>(clock, "holder").AddComponent<Button>().onClick.AddListener(speedUp.OnSpeedUpButton);
        // These are the BookmarkScreen objects above the buildings and upgrades screens; if either
        // screen has none above it, .gameObject throws.
        Set(clock, "requiredObjectsToBeVisible", new List<GameObject>
        {
            Get<UIBuildingsScreenVisualManager>(scene).GetComponentInParent<BookmarkScreen>().gameObject,
            Get<UIUpgradesScreenVisualManager>(scene).GetComponentInParent<BookmarkScreen>().gameObject
        });

        var popup = Get<UISpeedUpPopupManager>(scene);
        var visual = Get<UISpeedUpPopupVisualManager>(popup, "visualManager");
        var view = Get<GameObject>(visual, "holder");
        view.name = "SpeedUpPopup";
        view.AddComponent<Image>();
        // SetParent makes each one the last sibling, so the backgrounds go first, and the text and
        // buttons moved or added after them draw over them.
        foreach (var field in new[] { "titleBg", "contentBg" })
            Get<Component>(visual, field).transform.SetParent(view.transform, false);
        Label(view, "Text", "SpeedUp/Title");
        WheelText(visual, "descriptionText", "SpeedUp/Description", view.transform, "descriptionTextParams");

        var free = Get<UIOrange3DButtonVisuals>(visual, "freeButton");
        var video = Get<UIOrange3DButtonVisuals>(visual, "videoButton");
        var currency = Get<UIPurple3DButtonVisuals>(visual, "currencyButton");
        foreach (var button in new Component[] { free, video, currency })
            button.transform.SetParent(view.transform, false);
        WheelButton(free, popup.OnFreeButton);
        Label(free.gameObject, "Text", "SpeedUp/Free");
        WheelButton(video, popup.OnVideoButton);
        Label(video.gameObject, "Text", "SpeedUp/Video");
        WheelButton(currency, popup.OnCurrencyButton);
        GemIcon(currency, typeof(UIDiamondWithOutlineRefreshableItem));
        Get<TextMeshProUGUI>(visual, "currencyButtonText").transform.SetParent(currency.transform, false);
        var close = Child(view, "closeButton", typeof(RectTransform), typeof(Button));
        close.GetComponent<Button>().onClick.AddListener(popup.OnCloseButton);
        PopupBackKey(close);
        PopupDecorations(view);
    }

    // A 3D button: its click animation controller (RequireComponent) and the button it watches are on its
    // own object, which a press clicks; the separate objects the filler made for them go.
    private static void WheelButton(UI3DButtonVisuals visuals, UnityAction onClick)
    {
        // The controller on the visuals' own object is kept. A different one in the field loses
        // its whole object immediately, and the field is repointed.
        var controller = visuals.GetComponent<Button3DClickAnimationController>();
        var madeController = Get<Button3DClickAnimationController>(visuals, "buttonAnimationController");
        if (madeController != controller)
        {
            UnityEngine.Object.DestroyImmediate(madeController.gameObject);
            Set(visuals, "buttonAnimationController", controller);
        }
        // This runs after the controller check, so controller.Button is read from the controller
        // that stays.
        var button = GetOrAdd<ButtonWithPressedState>(visuals.gameObject);
        // A button the controller held elsewhere goes with its object, and the controller then
        // watches the button on the visuals.
        if (controller.Button != button)
        {
            UnityEngine.Object.DestroyImmediate(controller.Button.gameObject);
            Set(controller, "button", button);
        }
        button.onClick.AddListener(onClick);
    }

    // One text object for the fields that drive the same text (its TextMeshPro, Localize and params): the
    // object the filler made with the most of them stays, named after the text, the others go.
    private static void WheelText(Component owner, string name, string term, Transform parent, params string[] fields)
    {
        // fields must not be empty; otherwise text stays null and the renaming below throws.
        GameObject text = null;
        foreach (var field in fields)
        {
            var component = Get<Component>(owner, field);
            // The object with the most components wins, and on a tie the earlier field's object
            // stays, since the test is strict. GetComponents counts the Transform too, so
            // TextMeshPro, Localize and params on one object count as 4.
            if (text == null || component.GetComponents<Component>().Length > text.GetComponents<Component>().Length)
                text = component.gameObject;
        }
        foreach (var field in fields)
        {
            var component = Get<Component>(owner, field);
            // Fields already on the kept object are left as they are.
            if (component.gameObject != text)
            {
                UnityEngine.Object.DestroyImmediate(component.gameObject);
                // The field is repointed to the kept object's component of the same type, or to
                // null if it has none.
                Set(owner, field, text.GetComponent(component.GetType()));
            }
        }
        text.name = name;
        text.transform.SetParent(parent, false);
        // A null term keeps whatever term the Localize already has; a given term needs a Localize
        // on the kept object.
        if (term != null)
            text.GetComponent<Localize>().mTerm = term;
    }
}
