/*
 * Persists one building's progress: a legacy combined ID, a level, income progress and a bought
 * flag, written to and read from the cloud container under string keys. Each setter stores the
 * value and reports it through OnDataChanged, and Level also mirrors into CachedPlayerData. Income
 * progress is kept as a string and parsed on every read. On load, a legacy ID already held in
 * memory is first split into world and local parts, and then the stored keys are read back.
 */
using System;
using IdleCore;
using SimpleJSON;
using UnityEngine;

[Serializable]
public class BuildingProgressData : PlayerDataSerializable
{
    private int old_id; // after restore, will be converted in "localID" and old_id will be = -1

    private int localID; 
    private int worldID;

    // Перейшли на double, щоб не втрачати гроші
    // сам double у string переводимо, бо хмара може віддати невалідний double як як NaN чи Infinity
    // тому робимо парс string, повертаємо його або 0, в випадку некоректності рядка.
    private string incomeProgress;

    private bool wasEverBought; 
    
    private const string OBSOLETE_KEY_ID = "ID";

    private const string KEY_WORLD_ID = "WORLD_ID";
    private const string KEY_LOCAL_ID = "LOCAL_ID";
    private const string KEY_LEVEL = "LEVEL";
    private const string KEY_INCOME_PROGRESS = "INCOME_PROGRESS";
    private const string KEY_WAS_EVER_BOUGHT = "WAS_EVER_BOUGHT";

    private AntiHackInt level = new AntiHackInt();
    
    public BuildingProgressData()
    {
    }
    
    public BuildingProgressData(JSONNode node, string key) : base(node, key)
    {
    }

    public int ID
    {
        get => old_id;
        set
        {
            old_id = value;
            OnDataChanged(OBSOLETE_KEY_ID, ID);
        }
    }

    public int Level
    {
        get => level.p_value;
        set
        {
            level.p_value = value;
            OnDataChanged(KEY_LEVEL, Level);
            // Keyed by ID, the legacy combined value, not by localID or worldID.
            CachedPlayerData.SetBuildingLevel(ID, value);
        }
    }

    public double IncomeProgress
    {
        get
        {
            // Null, empty or unparsable text yields 0, and "12.5" yields 12.5; parsing here and
            // ToString in the setter both use the current culture.
            var str = incomeProgress;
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
            incomeProgress = value.ToString();
            OnDataChanged(KEY_INCOME_PROGRESS, incomeProgress);
        }
    }


    public bool WasEverBought
    {
        get => wasEverBought;
        set
        {
            wasEverBought = value;
            OnDataChanged(KEY_WAS_EVER_BOUGHT, WasEverBought);
        }
    }

    protected override void InitWithDefaults()
    {
        worldID = -1;
        localID = -1;
        old_id = -1;
        level.p_value = 0;
        incomeProgress = "0";
        wasEverBought = false;
    }

    protected override void GetDataToCloud()
    {
        AddToContainer(OBSOLETE_KEY_ID, ID);
        AddToContainer(KEY_LEVEL, Level);
        // The raw string is written, not the parsed double.
        AddToContainer(KEY_INCOME_PROGRESS, incomeProgress);
        AddToContainer(KEY_WAS_EVER_BOUGHT, wasEverBought);
    }

    protected override void ReadCloudData()
    {
        // <CODE for obsolete key "id" migration>
        if (old_id != -1)
        {
            // Example: a held ID of 23 becomes world 2 and local 3; a local part above 9 cannot be
            // expressed by this split.
            worldID = old_id / 10;
            localID = old_id % 10;
            old_id = -1;
        }
        // </CODE for obsolete key "id" migration> 
        
        old_id = Get(OBSOLETE_KEY_ID, ID);
        
        // Fields are assigned directly, so OnDataChanged and the CachedPlayerData mirror do not
        // run during a load.
        level.p_value = Get(KEY_LEVEL, Level);
        incomeProgress = Get(KEY_INCOME_PROGRESS, incomeProgress).ToString();
        wasEverBought = Get(KEY_WAS_EVER_BOUGHT, wasEverBought);
    }
}
