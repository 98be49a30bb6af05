// The main screen's scene data: the bookmarks' buttons and screens, each screen under its bookmark,
// and the prefabs of the buildings screen (the building card and the next-era card).
using System;
using IdleSpaceUI;
using UnityEngine;
using UnityEngine.SceneManagement;

static partial class Scenes
{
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
        var buildingPrefab = Get<GameObject>(buildingsScreen, "buildingPrefab");
        buildingPrefab.AddComponent<RectTransform>();
        buildingPrefab.AddComponent<RatioRectSize>();
        var card = Child(buildingPrefab, "BuildingVisualItem", typeof(RectTransform), typeof(BuildingVisualItem));
        var speedUpText = Child(card, "speedUpText", typeof(RectTransform), typeof(CanvasGroup), typeof(BuildingVisualItemSpeedUpTextController));
        Set(card.GetComponent<BuildingVisualItem>(), "speedUpTextController", speedUpText.GetComponent<BuildingVisualItemSpeedUpTextController>());
        var nextWorldPrefab = Get<GameObject>(buildingsScreen, "nextWorldButtonPrefab");
        nextWorldPrefab.AddComponent<RectTransform>();
        Child(nextWorldPrefab, "UINextEraVisualItem", typeof(RectTransform), typeof(UINextEraVisualItem));
    }

    // A bookmark: its button in the bottom panel and its screen, which holds the screen's manager.
    private static void Bookmark(GameObject buttonsHolder, GameObject screensHolder, BookmarkType type, Component screenManager)
    {
        var button = Child(buttonsHolder, type.ToString(), typeof(RectTransform), typeof(BookmarkButton));
        Set(button.GetComponent<BookmarkButton>(), "bookmarkType", type);
        var screen = Child(screensHolder, type.ToString(), typeof(RectTransform), typeof(BookmarkScreen));
        Set(screen.GetComponent<BookmarkScreen>(), "bookmarkType", type);
        screenManager.transform.SetParent(screen.transform, false);
    }
}
