/*
 * Records an upgrade's target id, level and type as AntiHack ints, with the type stored as its
 * enum number. Setters store the value and report it to OnDataChanged under the matching key.
 * GetDataToCloud and ReadCloudData move the raw ints without passing through the properties, so an
 * upgrade-type number that UpgradeType does not define still survives a save and load. Only the
 * UpgradeType getter checks the number against the enum, logging it and returning None when it is
 * not defined.
 */
using System;
using IdleCore;
using SimpleJSON;
using UnityEngine;

[Serializable]
public class UpgradeProgressData : PlayerDataSerializable
{
    private const string KEY_TARGET_ID = "TARGET_ID";
    private const string KEY_UPGRADE_LEVEL = "UPGRADE_LEVEL";
    private const string KEY_UPGRADE_TYPE = "UPGRADE_TYPE";
    
    private AntiHackInt targetID = new AntiHackInt();
    private AntiHackInt upgradeLevel = new AntiHackInt();
    private AntiHackInt upgradeType = new AntiHackInt();

    public UpgradeProgressData()
    {
    }

    public UpgradeProgressData(JSONNode node, string key) : base(node, key)
    {
    }

    public int TargetID
    {
        get => targetID.p_value;
        set
        {
            targetID.p_value = value;
            OnDataChanged(KEY_TARGET_ID, TargetID);
        }
    }

    public int UpgradeLevel
    {
        get => upgradeLevel.p_value;
        set
        {
            upgradeLevel.p_value = value;
            OnDataChanged(KEY_UPGRADE_LEVEL, UpgradeLevel);
        }
    }

    public UpgradeType UpgradeType
    {
        get
        {
            try
            {
                // An undefined number throws here so that the catch below handles it the same way
                // as any other failure.
                return Enum.IsDefined(typeof(UpgradeType), upgradeType.p_value) ? (UpgradeType)upgradeType.p_value : throw new InvalidCastException();
            }
            catch
            {
                Debug.Log("Bad upgrade type: " + upgradeType.p_value);
                return IdleCore.UpgradeType.None;
            }
        }
        set
        {
            upgradeType.p_value = (int)value;
            // Reports the stored int rather than the enum value.
            OnDataChanged(KEY_UPGRADE_TYPE, upgradeType.p_value);
        }
    }
    
    protected override void InitWithDefaults()
    {
        targetID.p_value = 0;
        upgradeLevel.p_value = 0;
        upgradeType.p_value = (int)IdleCore.UpgradeType.None;
    }

    protected override void GetDataToCloud()
    {
        AddToContainer(KEY_TARGET_ID, targetID.p_value);
        AddToContainer(KEY_UPGRADE_LEVEL, upgradeLevel.p_value);
        AddToContainer(KEY_UPGRADE_TYPE, upgradeType.p_value);
    }

    protected override void ReadCloudData()
    {
        targetID.p_value = Get(KEY_TARGET_ID, targetID.p_value);
        upgradeLevel.p_value = Get(KEY_UPGRADE_LEVEL, upgradeLevel.p_value);
        upgradeType.p_value = Get(KEY_UPGRADE_TYPE, upgradeType.p_value);
    }
}
