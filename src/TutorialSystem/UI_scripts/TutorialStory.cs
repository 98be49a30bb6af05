// The tutorial's story cards, in the order the tutorial tells them.
public enum TutorialStory
{
    /// <summary>
    /// Unity serializes enum fields by value, so inserting or reordering members shifts the stories
    /// and finger offsets set in the inspector.
    /// </summary>
    OpenBuildings,
    BuyBuilding,
    BuyBuildingUpgrade,
    OpenResearchesTab,
    BuyResearch,
    OpenShopTab,
    ClaimDailyGift,
    OpenFortuneWheelTab,
    SpinFortuneWheel,
    OpenSpeedUpPopup,
    UseSpeedUp,
    AdvanceToNextEra,
    OpenResetScreen,
    ResetDesc,
    Ending
}
