/// <summary>
/// The I2 localization terms the code sets; their English texts are in Resources/I2Languages/English.txt
/// </summary>
public static class TermManager
{
    /// <summary>
    /// Each value is an I2 term path written as category, '/', then key, and it must match an entry
    /// in the term source exactly.
    /// </summary>
    public const string BuyTerm = "Buttons/Buy";
    public const string UpgradeTerm = "Buttons/Upgrade";
    public const string AllVehicles = "Upgrades/AllVehicles";

    /// <summary>
    /// The comeback popup has two separate sets of terms, First and Next, and each set has a title
    /// and numbered texts.
    /// </summary>
    public const string ComebackPopupFirstTitle = "Comeback/FirstTitle";
    public const string ComebackPopupFirstText1M = "Comeback/FirstText1M";
    public const string ComebackPopupFirstText1HM = "Comeback/FirstText1HM";
    public const string ComebackPopupFirstText1DHM = "Comeback/FirstText1DHM";
    public const string ComebackPopupFirstText2 = "Comeback/FirstText2";
    public const string ComebackPopupNextTitle = "Comeback/NextTitle";
    public const string ComebackPopupNextText1 = "Comeback/NextText1";
    public const string ComebackPopupNextText2 = "Comeback/NextText2";

    /// <summary>
    /// The spin button and the timer formats are separate terms, so each one can be translated on
    /// its own.
    /// </summary>
    public const string FortuneWheelSpinButton = "FortuneWheel/Spin";
    public const string FortuneWheelSpinButtonExclamationMark = "FortuneWheel/SpinExclamationMark";
    public const string FortuneWheelTimerHMS = "FortuneWheel/TimerHMS";
    public const string FortuneWheelTimerMS = "FortuneWheel/TimerMS";
    public const string FortuneWheelTimerS = "FortuneWheel/TimerS";

    public const string DailyGiftAvailable = "Shop/DailyGiftAvailable";
    public const string DailyGiftNope = "Shop/DailyGiftNope";

    /// <summary>
    /// These methods build terms at run time by adding a category prefix to the given name, e.g.
    /// GetWorldTerm("Moon") gives "Worlds/Moon". Nothing checks that the term exists.
    /// </summary>
    public static string GetWorldTerm(string worldName)
    {
        return "Worlds/" + worldName;
    }

    public static string GetScreenTitleTerm(string title)
    {
        return "Screens/" + title;
    }

    /// <summary>
    /// Title and Desc share the "Buildings/&lt;name&gt;/" prefix, e.g. "Buildings/Mine/Title".
    /// </summary>
    public static string GetTitleTermFor(string buildingName)
    {
        return "Buildings/" + buildingName + "/Title";
    }

    public static string GetDescTermFor(string buildingName)
    {
        return "Buildings/" + buildingName + "/Desc";
    }

    /// <summary>
    /// The level is appended as a number, e.g. name "Speed" at level 2 gives "Upgrades/Speed/2".
    /// </summary>
    public static string GetUpgradeNameTerm(string name, int level)
    {
        return "Upgrades/" + name + "/" + level;
    }
}
