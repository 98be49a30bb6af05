// The main screen's scene data: the bookmarks' buttons (each with its label, its press selecting the
// bookmark) and screens, each screen under its bookmark; the buildings screen's header (the world's
// name on its title, the multi-buy button) and its prefabs (the building card with its buy button and
// story-note button, and the next-era card); and the top panel under the UI root (cash, gems, the settings button).
using I2.Loc;
using IdleSpaceUI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>
    /// Each bookmark's screen manager is moved here, so all five must already be fields of the
    /// screens manager.
    /// </summary>
    static partial void FillMainUI(Scene scene)
    {
        var bookmarks = Get<BookmarksPanel>(scene);
        var buttonsHolder = Get<GameObject>(bookmarks, "buttonsHolder");
        var screensHolder = Get<GameObject>(bookmarks, "screensHolder");
        var screens = Get<UIScreensManager>(scene);
        Bookmark(buttonsHolder, screensHolder, BookmarkType.Buildings, Get<UIBuildingsScreenVisualManager>(screens, "buildingsScreenVisualManager"));
        Bookmark(buttonsHolder, screensHolder, BookmarkType.Upgrades, Get<UIUpgradesScreenVisualManager>(screens, "upgradesScreenVisualManager"));
        Bookmark(buttonsHolder, screensHolder, BookmarkType.Engineers, Get<UIEngineersScreenManager>(screens, "engineersScreenManager"));
        Bookmark(buttonsHolder, screensHolder, BookmarkType.Shop, Get<UIShopScreenVisualManager>(screens, "shopScreenVisualManager"));
        Bookmark(buttonsHolder, screensHolder, BookmarkType.FortuneWheel, Get<UIFortuneWheelScreenManager>(screens, "fortuneWheelScreenManager"));

        var buildingsScreen = Get<UIBuildingsScreenVisualManager>(scene);
        BuildingCard(Get<GameObject>(buildingsScreen, "buildingPrefab"));
        var nextWorldPrefab = Get<GameObject>(buildingsScreen, "nextWorldButtonPrefab");
        // The prefab is a UI object and gets its RectTransform before the card goes under it.
        nextWorldPrefab.AddComponent<RectTransform>();
        Child(nextWorldPrefab, "UINextEraVisualItem", typeof(RectTransform), typeof(UINextEraVisualItem));

        // the header: the title and its shadow show the world's name; the multi-buy button cycles the count
        var header = Get<UIBuildingsScreenHeaderVisualManager>(buildingsScreen, "headerVisualManager");
        MainUILocalizedText(header, "title", "localizeTitle");
        MainUILocalizedText(header, "titleShadow", "localizeTitleShadow");
        var multiBuy = Get<UIMultiBuyButtonController>(header, "multiBuyButtonController");
        // The Button is added here, and its press calls the controller's OnButton.
        multiBuy.gameObject.AddComponent<Button>().onClick.AddListener(multiBuy.OnButton);

        // the top panel under the UI root: cash, gems and the settings button, which opens the settings screen
        var topPanel = Child(Find(scene, "UI"), "topPanel", typeof(RectTransform), typeof(UITopPanelVisualManager));
        Child(topPanel, "coinsPanel", typeof(RectTransform), typeof(UITopPanelCoinsPanelVisualManager));
        Child(topPanel, "premiumCurrencyPanel", typeof(RectTransform), typeof(UITopPanelPremiumCurrencyPanelVisualManager));
        var settingsButton = Child(topPanel, "settingsButton", typeof(RectTransform), typeof(Button), typeof(UITopPanelSettingsButtonVisualManager));
        settingsButton.GetComponent<Button>().onClick.AddListener(Get<PopupManager>(scene).TryDisplaySettingsPopUp);
    }

    // A bookmark: its button in the bottom panel, with its label, and its screen, which holds the screen's manager.
    private static void Bookmark(GameObject buttonsHolder, GameObject screensHolder, BookmarkType type, Component screenManager)
    {
        // The button and the screen share the enum value's name, e.g. "Shop", each under its own
        // holder. The label shows that name as is, not a localized term.
        var button = Child(buttonsHolder, type.ToString(), typeof(RectTransform), typeof(ButtonWithPressedState), typeof(BookmarkButton));
        var bookmarkButton = button.GetComponent<BookmarkButton>();
        Set(bookmarkButton, "bookmarkType", type);
        Set(bookmarkButton, "button", button.GetComponent<ButtonWithPressedState>());
        button.GetComponent<ButtonWithPressedState>().onClick.AddListener(bookmarkButton.OnButtonClicked);
        Child(button, "label", typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().text = type.ToString();
        var screen = Child(screensHolder, type.ToString(), typeof(RectTransform), typeof(BookmarkScreen));
        Set(screen.GetComponent<BookmarkScreen>(), "bookmarkType", type);
        // false keeps the manager's local position and scale as it moves under the screen.
        screenManager.transform.SetParent(screen.transform, false);
    }

    // The building card: a sized holder whose child is the card; its buy button is the 3D button the
    // upgrade controller greys when the cost is out of reach, with its label (buy or upgrade) and cost.
    private static void BuildingCard(GameObject prefab)
    {
        prefab.AddComponent<RectTransform>();
        // The holder carries the size, and the card goes under it.
        prefab.AddComponent<RatioRectSize>();
        var card = Child(prefab, "BuildingVisualItem", typeof(RectTransform), typeof(BuildingVisualItem)).GetComponent<BuildingVisualItem>();
        var speedUpText = Child(card.gameObject, "speedUpText", typeof(RectTransform), typeof(CanvasGroup), typeof(BuildingVisualItemSpeedUpTextController));
        Set(card, "speedUpTextController", speedUpText.GetComponent<BuildingVisualItemSpeedUpTextController>());

        // All five components sit on one object, because the Set calls below link them with
        // GetComponent on that object.
        var buy = Child(card.gameObject, "buyButton", typeof(RectTransform), typeof(ButtonWithPressedState), typeof(Button3DClickAnimationController),
            typeof(UIOrange3DButtonVisuals), typeof(BuildingUpgradeButtonController));
        var upgradeButton = buy.GetComponent<BuildingUpgradeButtonController>();
        Set(card, "buyButton", buy.GetComponent<ButtonWithPressedState>());
        Set(card, "upgradeButtonController", upgradeButton);
        // The links run from the controller to the visuals, from the visuals to the animation, and
        // from the animation to the button. Each must point at a component on this same object.
        Set(upgradeButton, "uI3DButtonVisuals", buy.GetComponent<UIOrange3DButtonVisuals>());
        Set(buy.GetComponent<UIOrange3DButtonVisuals>(), "buttonAnimationController", buy.GetComponent<Button3DClickAnimationController>());
        Set(buy.GetComponent<Button3DClickAnimationController>(), "button", buy.GetComponent<ButtonWithPressedState>());
        Set(upgradeButton, "localizeButtonText", Child(buy, "label", typeof(RectTransform), typeof(TextMeshProUGUI), typeof(Localize)).GetComponent<Localize>());
        Set(upgradeButton, "upgradeCostText", Child(buy, "cost", typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());

        // the story-note button opens the building's story note
        var storyNote = Child(card.gameObject, "storyNoteController", typeof(RectTransform), typeof(StoryNoteController)).GetComponent<StoryNoteController>();
        Set(card, "storyNoteController", storyNote);
        var storyNoteButton = Child(storyNote.gameObject, "button", typeof(RectTransform), typeof(Button)).GetComponent<Button>();
        Set(storyNote, "button", storyNoteButton);
        // The listener is persistent because the card is a prefab that gets copied. A listener
        // added with AddListener would stay on the prefab only.
        storyNoteButton.onClick.AddPersistentListener(storyNote.OnStoryNoteButton);
    }

    // A text whose Localize sits on its own object, in place of the separate object the loader made for it.
    private static void MainUILocalizedText(Component owner, string textField, string localizeField)
    {
        // The loader's Localize must sit on an object of its own, since its whole object is
        // destroyed. Were it on the text's object, the text would go too. Destroy waits until the
        // frame ends.
        UnityEngine.Object.Destroy(Get<Localize>(owner, localizeField).gameObject);
        Set(owner, localizeField, Get<TextMeshProUGUI>(owner, textField).gameObject.AddComponent<Localize>());
    }
}
