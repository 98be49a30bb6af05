/*
 * Lists upgrade kinds; None is 2, so a default-initialized UpgradeType reads as
 * BuildingIncomeUpgrade.
 */
using IdleSpaceUI;
using RTLTMPro;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace IdleCore
{
    public enum UpgradeType
    {
        BuildingIncomeUpgrade,
        CashIncomeUpgrade,
        None,
    }
}
