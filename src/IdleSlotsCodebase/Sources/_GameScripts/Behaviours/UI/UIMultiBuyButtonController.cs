/*
 * Shows the buy multiplier stored in DeviceData and lets the player cycle through it. The
 * multiplier is written as text with a matching shadow copy. Every change, by button or by world
 * switch, updates the text and then fires OnMultiBuyMultiplierChangedAction. A handler on the
 * world-changed event, added in Awake and removed in OnDestroy, resets the multiplier from the
 * first building's available upgrade count.
 */
using System;
using IdleCore;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIMultiBuyButtonController : UIRefreshableItem
{
    [SerializeField, Required] private TextMeshProUGUI multiBuyButtonText;
    [SerializeField, Required] private TextMeshProUGUI multiBuyButtonTextShadow;
    [SerializeField, Required] private Image bg;
    [SerializeField, Required] private Image normalStateBg;
    [SerializeField, Required] private Image pressedStateBg;

    public void Init()
    {
        RefreshMultiBuyText();
    }

    public override void InitialSetup()
    {
        normalStateBg.material =
            MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.HeaderMultiBuyButtonColors);
        pressedStateBg.material =
            MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.HeaderMultiBuyButtonColors);
    }

    public override void RefreshTheme(UITheme theme)
    {
        bg.color = theme.ScreenHeaderMultibuyButtonBg;
        multiBuyButtonText.color = theme.ScreenHeaderMultibuyButtonTextColor;
        multiBuyButtonTextShadow.color = theme.ScreenHeaderMultibuyButtonTextShadowColor;
    }

    public void OnButton()
    {
        SelbeDor.Milestones.BuyingMultiplierChanged.LogEvent();

        var multBuyMult = DeviceData.CurrentMultiBuyMultiplier;
        // Cycling uses the enum's integer values. When the value equals the number of names minus
        // one, it wraps to X1; otherwise it steps up by one. With four names, value 3 wraps and
        // value 1 becomes 2.
        if ((int) multBuyMult == GetMultiBuyMultipliersCount() - 1)
            DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X1;
        else
            DeviceData.CurrentMultiBuyMultiplier = (MultiBuyMultiplier) ((int) DeviceData.CurrentMultiBuyMultiplier + 1);

        RefreshMultiBuyText();

        // Listeners are told only after the text already shows the new value.
        CoreEventsUnityImpl.OnMultiBuyMultiplierChangedAction.Invoke();
    }

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so a destroyed button leaves no handler on
        // the static event.
        CoreEventsUnityImpl.OnWorldChangedAction += OnWorldChanged;
    }

    private void OnDestroy()
    {
        CoreEventsUnityImpl.OnWorldChangedAction -= OnWorldChanged;
    }

    private void RefreshMultiBuyText()
    {
        multiBuyButtonText.text = DeviceData.CurrentMultiBuyMultiplier.ToString();
        // The shadow always repeats the main text.
        multiBuyButtonTextShadow.text = multiBuyButtonText.text;
    }

    private int GetMultiBuyMultipliersCount()
    {
        // Counts enum names, not the largest value.
        return Enum.GetNames(typeof(MultiBuyMultiplier)).Length;
    }

    private void OnWorldChanged(int worldID)
    {
        // World 0 always starts at X1.
        if (worldID == 0)
        {
            DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X1;
        }
        else
        {
            var shopBuildingUpgradesCount = Singleton<IdleCoreManager>
                .Instance.UIReader.GetWorldFirstBuildingAvailableUpgradesCount();

            // The largest threshold met wins: 30 upgrades gives X25, 50 gives X50, and 9 gives X1.
            if (shopBuildingUpgradesCount >= 50)
                DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X50;
            else if (shopBuildingUpgradesCount >= 25)
                DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X25;
            else if (shopBuildingUpgradesCount >= 10)
                DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X10;
            else
                DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X1;
        }

        RefreshMultiBuyText();

        CoreEventsUnityImpl.OnMultiBuyMultiplierChangedAction.Invoke();
    }
}
