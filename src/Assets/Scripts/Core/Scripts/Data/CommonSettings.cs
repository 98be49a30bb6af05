/*
 * A ScriptableObject asset that holds game-wide tuning values behind read-only properties. The
 * field initializers are only the values a new asset starts with; once the asset is saved, Unity
 * loads the serialized values over them. Because of that, changing a default here does not change
 * an existing asset. Some property names differ from their fields, so search by the property when
 * tracing where a value is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonSettings : ScriptableObject
{
    /// <summary>
    /// These templates are rich-text strings that insert sprite 0; the coin and stats versions also
    /// wrap it in a size tag.
    /// </summary>
    [SerializeField]
    private string coinIconTemplate = "<size=28><sprite=0></size>";
    [SerializeField]
    private string premiumCashIconTemplate = "<sprite=0>";
    [SerializeField]
    private string statsCoinTemplate = "<size=33><sprite=0></size>";
    [SerializeField]
    private int maxBuildingLevel = 999;
    [SerializeField]
    private int upgradesListCount = 5;
    [SerializeField]
    private double incomeTimeCap = .33;
    [SerializeField]
    private double startCash = 50;
    [SerializeField]
    private double bonusPerEngineer = 0.05;
    [SerializeField]
    private int buildingsAmount = 60;
    [SerializeField]
    private int lastWorldID = 5;
    [SerializeField]
    private int speedUpMultiplier = 10;
    [SerializeField]
    private double speedUpBonusTime = 1;
    [SerializeField]
    private double speedUpPopUpTimeBetween = 1;
    [SerializeField]
    private double speedUpPopUpTimeAfterInstall = 1;
    [SerializeField]
    private double speedUpButtonShowDuration = 1;
    [SerializeField]
    private int fortuneWheelBonusTimeHours = 4;
    [SerializeField]
    private int fortuneWheelMaxHours = 12;
    [SerializeField]
    private double upgradeMultiplier = 0.5;
    /// <summary>
    /// Holds 17 ascending levels. The property hands out this same list instance, so a caller that
    /// edits it changes the values every other reader sees.
    /// </summary>
    [SerializeField]
    private List<int> buildingsIncomeSpeedBoostsLevels = new List<int>()
    {
        25,50,100,150,200,300,400,500,550,600,650,700,750,800,850,900,950
    };

    [SerializeField]
    private int speedUpWelcomeDelay = 11;
    [SerializeField]
    private double recommendedEngineersPercentToReset = 0.25;
    [SerializeField]
    private double delayBetweenActionAnimations = 5;
    /// <summary>
    /// This value and resetOfferDelayAfterWorldReset are float while the other numeric settings are
    /// double or int, so callers mixing them need a cast.
    /// </summary>
    [SerializeField]
    private float delayBetweenRateUsPopups = 60;
    /// <summary>
    /// Initialized from an enum declared in IdleSpaceUI, so renaming or removing that member breaks
    /// this default.
    /// </summary>
    [SerializeField]
    private IdleSpaceUI.BookmarkType defaultBookmark = IdleSpaceUI.BookmarkType.Buildings;
    [SerializeField]
    private int miniPreviewSize = 256;
    [SerializeField]
    private double resetOfferEngineersBonusMultiplier = 0.2;
    [SerializeField]
    private float resetOfferDelayAfterWorldReset = 1.5f;

    /// <summary>
    /// Exposed as CashIconTemplate but backed by coinIconTemplate.
    /// </summary>
    public string CashIconTemplate { get { return coinIconTemplate; } }
    public string PremiumCashIconTemplate { get { return premiumCashIconTemplate; } }
    public string StatsCoinTemplate { get { return statsCoinTemplate; } }
    public int MaxBuildingLevel { get { return maxBuildingLevel; } }
    public int UpgradesListCount { get { return upgradesListCount; } }
    public double IncomeTimeCap { get { return incomeTimeCap; } }
    public double StartCash { get { return startCash; } }
    public double BonusPerEngineer { get { return bonusPerEngineer; } }
    public int BuildingsAmount { get { return buildingsAmount; } }
    public int LastWorldID { get { return lastWorldID; } }
    public int SpeedUpMultiplier { get { return speedUpMultiplier; } }
    public double SpeedUpBonusTime { get { return speedUpBonusTime; } }
    public int FortuneWheelBonusTimeHours { get { return fortuneWheelBonusTimeHours; } }
    public int FortuneWheelMaxHours { get { return fortuneWheelMaxHours; } }
    public double UpgradeMultiplier { get { return upgradeMultiplier; } }
    public List<int> BuildingsIncomeSpeedBoostsLevels { get { return buildingsIncomeSpeedBoostsLevels; } }
    public int SpeedUpWelcomeDelay { get { return speedUpWelcomeDelay; } }
    public double RecommendedEngineersPercentToReset { get { return recommendedEngineersPercentToReset; } }
    public double DelayBetweenActionAnimations { get { return delayBetweenActionAnimations; } }
    /// <summary>
    /// Exposed as SpeedUpPopUpFrequency but backed by speedUpPopUpTimeBetween.
    /// </summary>
    public double SpeedUpPopUpFrequency { get { return speedUpPopUpTimeBetween; } }
    public double SpeedUpPopUpTimeAfterInstall { get { return speedUpPopUpTimeAfterInstall; } }
    public float DelayBetweenRateUsPopups { get { return delayBetweenRateUsPopups; } }
    public double SpeedUpButtonShowDuration { get { return speedUpButtonShowDuration; } }
    public IdleSpaceUI.BookmarkType DefaultBookmark { get { return defaultBookmark; } }
    public int MiniPreviewSize { get { return miniPreviewSize; } }
    public double ResetOfferEngineersBonusMultiplier { get { return resetOfferEngineersBonusMultiplier; } }
    public float ResetOfferDelayAfterWorldReset { get { return resetOfferDelayAfterWorldReset; } }
}
