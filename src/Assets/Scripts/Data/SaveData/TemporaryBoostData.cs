/*
 * Holds one timed boost's id, active flag, remaining time and multiplier, each kept in an AntiHack
 * wrapper; the flag is stored as the int 1 or 0 and the time as text. Every setter stores the new
 * value, then passes its key and the value read back through the getter to OnDataChanged.
 * GetDataToCloud writes all four values under their keys, and ReadCloudData reads them back with
 * the current values as fallbacks. The int constructor sets ID through the property, so
 * OnDataChanged also runs at construction.
 */
using System;
using SimpleJSON;
using UnityEngine;

[Serializable]
public class TemporaryBoostData : PlayerDataSerializable
{
    private const string KEY_ID = "ID";
    private const string KEY_IS_ACTIVE = "IS_ACTIVE";
    private const string KEY_TIME_LEFT = "TIME_LEFT";
    private const string KEY_MULTIPLIER = "MULTIPLIER";

    private AntiHackInt id = new AntiHackInt();
    private AntiHackInt isActive = new AntiHackInt();
    private AntiHackString timeLeft = new AntiHackString();
    private AntiHackInt multiplier = new AntiHackInt();

    public TemporaryBoostData(int i)
    {
        ID = i;
    }

    public TemporaryBoostData(JSONNode node, string key) : base(node, key)
    {
    }

    public int ID
    {
        get => id.p_value;
        set
        {
            id.p_value = value;
            OnDataChanged(KEY_ID, ID);
        }
    }

    public bool IsActive
    {
        // Any nonzero stored int reads as true.
        get => Convert.ToBoolean(isActive.p_value);
        set
        {
            isActive.p_value = Convert.ToInt32(value);
            OnDataChanged(KEY_IS_ACTIVE, IsActive);
        }
    }

    public double TimeLeft
    {
        get
        {
            var str = timeLeft.p_value;
            // A null or empty string and text that does not parse as a double both read as 0.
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
            timeLeft.p_value = value.ToString();
            // Passes the value parsed back from the stored text, not the incoming double.
            OnDataChanged(KEY_TIME_LEFT, TimeLeft);
        }
    }

    public int Multiplier
    {
        get => multiplier.p_value;
        set
        {
            multiplier.p_value = value;
            OnDataChanged(KEY_MULTIPLIER, Multiplier);
        }
    }

    protected override void InitWithDefaults()
    {
        id.p_value = 0;
        isActive.p_value = 0;
        // Stored as the text "0" so the TimeLeft getter parses it to 0.
        timeLeft.p_value = "0";
        multiplier.p_value = 1;
    }

    protected override void GetDataToCloud()
    {
        AddToContainer(KEY_ID, ID);
        AddToContainer(KEY_IS_ACTIVE, IsActive);
        AddToContainer(KEY_TIME_LEFT, TimeLeft);
        AddToContainer(KEY_MULTIPLIER, Multiplier);
    }

    protected override void ReadCloudData()
    {
        id.p_value = Get(KEY_ID, ID);
        // Converts the boolean back to 1 or 0 so the IsActive getter's Convert.ToBoolean reads it
        // correctly.
        isActive.p_value = Get(KEY_IS_ACTIVE, IsActive) ? 1 : 0;
        timeLeft.p_value = Get(KEY_TIME_LEFT, TimeLeft).ToString();
        multiplier.p_value = Get(KEY_MULTIPLIER, Multiplier);
    }
}
