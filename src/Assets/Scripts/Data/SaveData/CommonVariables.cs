/*
 * Holds the player's global economy and session state: cash, engineers, session income, world,
 * bonus timers and flags, boosts and counters. Values live in AntiHackInt and AntiHackString
 * wrappers; doubles are stored as strings and re-parsed on each get, and most bools are stored as
 * 0 or 1. Each setter writes its wrapper and passes the key and the re-read value to
 * OnDataChanged, with Engineers and WorldID also mirrored into CachedPlayerData. InitWithDefaults
 * seeds a new player, GetDataToCloud pushes every key into the container, and ReadCloudData pulls
 * them back and converts each one to its storage form.
 */
using System;
using SimpleJSON;
using UnityEngine;

[Serializable]
public class CommonVariables : PlayerDataSerializable
{
    // Перейшли на double, щоб не втрачати гроші
    // сам double у string переводимо, бо хмара може віддати невалідний double як як NaN чи Infinity
    // тому робимо парс string, повертаємо його або 0, в випадку некоректності рядка.

    private PlayerDataList<TemporaryBoostData> temporaryBoostsData;
    /// <summary>
    /// Plain fields, not wrapped like the values below; their properties read and write them
    /// directly.
    /// </summary>
    private bool wasRateNowClicked;
    private bool wasAnyPlaneNoteEverSeen;

    [Obsolete("Use PremiumCurrencyAccess class")]
    private const string KEY_PREMIUM_CASH = "PREMIUM_CASH";
    private const string KEY_POCKET_BOOSTER_LEVEL = "POCKET_BOOSTER_LEVEL";
    private const string KEY_CASH = "CASH"; // doble
    private const string KEY_ENGINEERS = "ENGINEERS"; // doble
    private const string KEY_WORLD_ID = "WORLD_ID";
    private const string KEY_SESSION_INCOME = "SESSION_INCOME"; // doble
    private const string KEY_USER_MAX_SESSION_INCOME = "USER_MAX_SESSION_INCOME"; // doble
    private const string KEY_LAST_INCOME = "LAST_INCOME_TIME";
    private const string KEY_SPEED_UP_BONUS_TIME_LEFT = "SPEED_UP_BONUS_TIME_LEFT"; // doble
    private const string KEY_FORTUNE_WHEEL_BONUS_TIME_LEFT = "FORTUNE_WHEEL_BONUS_TIME_LEFT"; // doble
    private const string KEY_SPEED_UP_BONUS_ACTIVE = "SPEED_UP_BONUS_ACTIVE";
    private const string KEY_FORTUNE_WHEEL_BONUS_ACTIVE = "FORTUNE_WHEEL_BONUS_ACTIVE";
    private const string KEY_TEMPORARY_BOOSTS_DATA = "TEMPORARY_BOOSTS_DATA";
    private const string KEY_RESET_NUMBER = "RESET_NUMBER";
    private const string KEY_WAS_SECOND_WORLD_SEEN = "WAS_SECOND_WORLD_SEEN";
    private const string KEY_WAS_ANY_PLANE_NOTE_EVER_SEEN = "WAS_ANY_PLANE_NOTE_EVER_SEEN";
    private const string KEY_WAS_RATE_NOW_CLICKED = "WAS_RATE_NOW_CLICKED";

    [Obsolete("Use PremiumCurrencyAccess class")]
    private AntiHackInt premiumCash = new AntiHackInt();
    private AntiHackInt pocketBoosterLevel = new AntiHackInt();
    /// <summary>
    /// Double-valued entries use string wrappers; their getters parse with double.TryParse and
    /// their setters format with ToString, both in the current culture.
    /// </summary>
    private AntiHackString cash = new AntiHackString();
    private AntiHackString engineers = new AntiHackString();
    private AntiHackInt worldID = new AntiHackInt();
    private AntiHackString sessionIncome = new AntiHackString();
    private AntiHackString userMaxSessionIncome = new AntiHackString();
    private AntiHackString lastIncomeTime = new AntiHackString();
    private AntiHackString speedUpBonusTimeLeft = new AntiHackString();
    private AntiHackString fortuneWheelBonusTimeLeft = new AntiHackString();
    /// <summary>
    /// Flags held as ints: the setters store Convert.ToInt32 of the bool, so true becomes 1, and
    /// the getters treat any nonzero value as true.
    /// </summary>
    private AntiHackInt speedUpBonusActive = new AntiHackInt();
    private AntiHackInt fortuneWheelBonusActive = new AntiHackInt();
    private AntiHackInt resetNumber = new AntiHackInt();
    private AntiHackInt wasSecondWorldSeen = new AntiHackInt();
    
    public CommonVariables()
    {
    }
    
    public CommonVariables(JSONNode node, string key) : base(node, key)
    {
    }

    public double Cash
    {
        get
        {
            // Null, empty or unparsable text yields 0 rather than throwing, and "250.75" yields
            // 250.75; every double getter below repeats this pattern.
            var str = cash.p_value;
            if (!string.IsNullOrEmpty(str))
            {
                var d = 0.0;
                if (double.TryParse(str, out d))
                {
                    return d;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        // Formats with the current culture; for example, 1500.5 is stored as "1500.5" where the
        // decimal separator is a dot.
        set
        {
            cash.p_value = value.ToString();
            // Passes the re-parsed getter value rather than the stored string, so the key is
            // reported as a double.
            OnDataChanged(KEY_CASH, Cash);
        }
    }

    /// <summary>
    /// Still seeded, written and read by this class despite the Obsolete mark, so the key keeps
    /// round-tripping through the container.
    /// </summary>
    [Obsolete("Use PremiumCurrencyAccess class")]
    public int PremiumCash
    {
        get => premiumCash.p_value;
        set
        {
            premiumCash.p_value = value;
            OnDataChanged(KEY_PREMIUM_CASH, PremiumCash);
        }
    }

    public double Engineers
    {
        get
        {
            var str = engineers.p_value;
            if (!string.IsNullOrEmpty(str))
            {
                var d = 0.0;
                if (double.TryParse(str, out d))
                {
                    return d;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        set
        {
            engineers.p_value = value.ToString();
            OnDataChanged(KEY_ENGINEERS, Engineers);
            // The mirror is updated only through this setter; ReadCloudData assigns the wrapper
            // directly and leaves CachedPlayerData.EngineersCount unchanged.
            CachedPlayerData.EngineersCount = value;
        }
    }

    public int WorldID
    {
        get => worldID.p_value;
        set
        {
            worldID.p_value = value;
            OnDataChanged(KEY_WORLD_ID, WorldID);
            // Same mirroring rule as Engineers: a load through ReadCloudData does not update
            // CachedPlayerData.WorldID.
            CachedPlayerData.WorldID = value;
        }
    }

    /// <summary>
    /// Parsed like Cash, so an unreadable stored value reads as 0, and that 0 is what
    /// GetDataToCloud writes.
    /// </summary>
    public double SessionIncome
    {
        get
        {
            var str = sessionIncome.p_value;
            if (!string.IsNullOrEmpty(str))
            {
                var d = 0.0;
                if (double.TryParse(str, out d))
                {
                    return d;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        set
        {
            sessionIncome.p_value = value.ToString();
            OnDataChanged(KEY_SESSION_INCOME, SessionIncome);
        }
    }

    /// <summary>
    /// Stored independently of SessionIncome; nothing in this class compares the two or enforces a
    /// maximum.
    /// </summary>
    public double UserMaxSessionIncome
    {
        get
        {
            var str = userMaxSessionIncome.p_value;
            if (!string.IsNullOrEmpty(str))
            {
                var d = 0.0;
                if (double.TryParse(str, out d))
                {
                    return d;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        set
        {
            userMaxSessionIncome.p_value = value.ToString();
            OnDataChanged(KEY_USER_MAX_SESSION_INCOME, UserMaxSessionIncome);
        }
    }

    public DateTime LastIncomeTime
    {
        // Stored as the IndependentFormat string and parsed back by
        // CommonMethods.ReadIndependentDate on every read.
        get => CommonMethods.ReadIndependentDate(lastIncomeTime.p_value);
        set
        {
            lastIncomeTime.p_value = value.IndependentFormat();
            // Reports the formatted string rather than the DateTime, unlike the double properties.
            OnDataChanged(KEY_LAST_INCOME, lastIncomeTime.p_value);
        }
    }

    /// <summary>
    /// Stored and parsed like Cash; this class only holds the number and does not count it down.
    /// </summary>
    public double SpeedUpBonusTimeLeft
    {
        get
        {
            var str = speedUpBonusTimeLeft.p_value;
            if (!string.IsNullOrEmpty(str))
            {
                var d = 0.0;
                if (double.TryParse(str, out d))
                {
                    return d;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        set
        {
            speedUpBonusTimeLeft.p_value = value.ToString();
            OnDataChanged(KEY_SPEED_UP_BONUS_TIME_LEFT, SpeedUpBonusTimeLeft);
        }
    }

    /// <summary>
    /// Same storage as SpeedUpBonusTimeLeft; it pairs with FortuneWheelBonusActive, but nothing
    /// here links the timer to the flag.
    /// </summary>
    public double FortuneWheelBonusTimeLeft
    {
        get
        {
            var str = fortuneWheelBonusTimeLeft.p_value;
            if (!string.IsNullOrEmpty(str))
            {
                var d = 0.0;
                if (double.TryParse(str, out d))
                {
                    return d;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        set
        {
            fortuneWheelBonusTimeLeft.p_value = value.ToString();
            OnDataChanged(KEY_FORTUNE_WHEEL_BONUS_TIME_LEFT, FortuneWheelBonusTimeLeft);
        }
    }

    public bool SpeedUpBonusActive
    {
        // Convert.ToBoolean maps 0 to false and any other int, such as 2, to true.
        get => Convert.ToBoolean(speedUpBonusActive.p_value);
        set
        {
            speedUpBonusActive.p_value = Convert.ToInt32(value);
            OnDataChanged(KEY_SPEED_UP_BONUS_ACTIVE, SpeedUpBonusActive);
        }
    }

    public bool FortuneWheelBonusActive
    {
        get => Convert.ToBoolean(fortuneWheelBonusActive.p_value);
        set
        {
            fortuneWheelBonusActive.p_value = Convert.ToInt32(value);
            OnDataChanged(KEY_FORTUNE_WHEEL_BONUS_ACTIVE, FortuneWheelBonusActive);
        }
    }

    public PlayerDataList<TemporaryBoostData> TemporaryBoostsData
    {
        get => temporaryBoostsData;
        set
        {
            // Replaces the list reference; changes made to items inside the existing list do not
            // pass through this setter.
            temporaryBoostsData = value;
            OnDataChanged(KEY_TEMPORARY_BOOSTS_DATA, TemporaryBoostsData);
        }
    }

    /// <summary>
    /// A wrapped int with no range check, so negative values are stored as given.
    /// </summary>
    public int PocketBoosterLevel
    {
        get => pocketBoosterLevel.p_value;
        set
        {
            pocketBoosterLevel.p_value = value;
            OnDataChanged(KEY_POCKET_BOOSTER_LEVEL, PocketBoosterLevel);
        }
    }

    /// <summary>
    /// Starts at 1 for a new player, not 0, as set in InitWithDefaults.
    /// </summary>
    public int ResetNumber
    {
        get => resetNumber.p_value;
        set
        {
            resetNumber.p_value = value;
            OnDataChanged(KEY_RESET_NUMBER, ResetNumber);
        }
    }

    public bool WasSecondWorldSeen
    {
        get => Convert.ToBoolean(wasSecondWorldSeen.p_value);
        set
        {
            wasSecondWorldSeen.p_value = Convert.ToInt32(value);
            OnDataChanged(KEY_WAS_SECOND_WORLD_SEEN, WasSecondWorldSeen);
        }
    }

    /// <summary>
    /// A plain bool, unlike WasSecondWorldSeen, so it is stored and sent to the container without
    /// int conversion.
    /// </summary>
    public bool WasAnyPlaneNoteEverSeen
    {
        get => wasAnyPlaneNoteEverSeen;
        set
        {
            wasAnyPlaneNoteEverSeen = value;
            OnDataChanged(KEY_WAS_ANY_PLANE_NOTE_EVER_SEEN, WasAnyPlaneNoteEverSeen);
        }
    }

    public bool WasRateNowClicked
    {
        get => wasRateNowClicked;
        set
        {
            // Setting the same value again still calls OnDataChanged, because there is no equality
            // check.
            wasRateNowClicked = value;
            OnDataChanged(KEY_WAS_RATE_NOW_CLICKED, WasRateNowClicked);
        }
    }

    protected override void InitWithDefaults()
    {
        // New players start with the configured StartCash, formatted as a string to match the
        // other double fields.
        cash.p_value = DBs.CommonSettings.StartCash.ToString();
        premiumCash.p_value = 0;
        engineers.p_value = "0";
        worldID.p_value = 0;
        sessionIncome.p_value = "0";
        userMaxSessionIncome.p_value = "0";
        // Defaults to the current UTC time, so the last-income moment of a new save is the moment
        // it was created.
        lastIncomeTime.p_value = DateTime.UtcNow.IndependentFormat();
        speedUpBonusTimeLeft.p_value = "0";
        fortuneWheelBonusTimeLeft.p_value = "0";
        speedUpBonusActive.p_value = 0;
        fortuneWheelBonusActive.p_value = 0;
        // A new list instance, so TemporaryBoostsData is non-null once defaults are applied.
        temporaryBoostsData = new PlayerDataList<TemporaryBoostData>();
        pocketBoosterLevel.p_value = 0;
        resetNumber.p_value = 1;
        wasSecondWorldSeen.p_value = 0;
        wasAnyPlaneNoteEverSeen = false;
        wasRateNowClicked = false;
    }

    protected override void GetDataToCloud()
    {
        // Most entries go through the public getters, so doubles are sent parsed and flags as
        // bools; LastIncomeTime is the exception and is sent as its stored string.
        AddToContainer(KEY_CASH, Cash);
        AddToContainer(KEY_PREMIUM_CASH, PremiumCash);

        AddToContainer(KEY_ENGINEERS, Engineers);
        AddToContainer(KEY_WORLD_ID, WorldID);
        AddToContainer(KEY_SESSION_INCOME, SessionIncome);
        AddToContainer(KEY_USER_MAX_SESSION_INCOME, UserMaxSessionIncome);
        AddToContainer(KEY_LAST_INCOME, lastIncomeTime.p_value);
        AddToContainer(KEY_SPEED_UP_BONUS_TIME_LEFT, SpeedUpBonusTimeLeft);
        AddToContainer(KEY_FORTUNE_WHEEL_BONUS_TIME_LEFT, FortuneWheelBonusTimeLeft);
        AddToContainer(KEY_SPEED_UP_BONUS_ACTIVE, SpeedUpBonusActive);
        AddToContainer(KEY_FORTUNE_WHEEL_BONUS_ACTIVE, FortuneWheelBonusActive);
        AddToContainer(KEY_TEMPORARY_BOOSTS_DATA, TemporaryBoostsData);
        AddToContainer(KEY_POCKET_BOOSTER_LEVEL, PocketBoosterLevel);
        AddToContainer(KEY_RESET_NUMBER, ResetNumber);
        AddToContainer(KEY_WAS_SECOND_WORLD_SEEN, WasSecondWorldSeen);
        // These two flags are sent from their plain fields, which matches their getters because
        // those return the fields unchanged.
        AddToContainer(KEY_WAS_ANY_PLANE_NOTE_EVER_SEEN, wasAnyPlaneNoteEverSeen);
        AddToContainer(KEY_WAS_RATE_NOW_CLICKED, wasRateNowClicked);
    }

    protected override void ReadCloudData()
    {
        // Each Get result is turned back into its storage form, with ToString for doubles and the
        // date and ? 1 : 0 for wrapped flags; because the fields are set directly, no
        // OnDataChanged call or CachedPlayerData mirror happens during a load.
        cash.p_value = Get(KEY_CASH, Cash).ToString();
        premiumCash.p_value = Get(KEY_PREMIUM_CASH, PremiumCash);
        engineers.p_value = Get(KEY_ENGINEERS, Engineers).ToString();
        worldID.p_value = Get(KEY_WORLD_ID, WorldID);
        sessionIncome.p_value = Get(KEY_SESSION_INCOME, SessionIncome).ToString();
        userMaxSessionIncome.p_value = Get(KEY_USER_MAX_SESSION_INCOME, UserMaxSessionIncome).ToString();
        lastIncomeTime.p_value = Get(KEY_LAST_INCOME, lastIncomeTime.p_value).ToString();
        speedUpBonusTimeLeft.p_value = Get(KEY_SPEED_UP_BONUS_TIME_LEFT, SpeedUpBonusTimeLeft).ToString();
        fortuneWheelBonusTimeLeft.p_value = Get(KEY_FORTUNE_WHEEL_BONUS_TIME_LEFT, FortuneWheelBonusTimeLeft).ToString();
        speedUpBonusActive.p_value = Get(KEY_SPEED_UP_BONUS_ACTIVE, SpeedUpBonusActive) ? 1 : 0;
        fortuneWheelBonusActive.p_value = Get(KEY_FORTUNE_WHEEL_BONUS_ACTIVE, FortuneWheelBonusActive) ? 1 : 0;
        // The list reference is replaced by whatever Get returns for the key.
        temporaryBoostsData = Get(KEY_TEMPORARY_BOOSTS_DATA, TemporaryBoostsData);
        pocketBoosterLevel.p_value = Get(KEY_POCKET_BOOSTER_LEVEL, PocketBoosterLevel);
        resetNumber.p_value = Get(KEY_RESET_NUMBER, ResetNumber);
        wasSecondWorldSeen.p_value = Get(KEY_WAS_SECOND_WORLD_SEEN, WasSecondWorldSeen) ? 1 : 0;
        wasAnyPlaneNoteEverSeen = Get(KEY_WAS_ANY_PLANE_NOTE_EVER_SEEN, wasAnyPlaneNoteEverSeen);
        wasRateNowClicked = Get(KEY_WAS_RATE_NOW_CLICKED, wasRateNowClicked);
    }
}
