/*
 * Drives the visuals of a speed-up popup that offers a boost by video, by premium currency, or for
 * free. Init hands the activity predicates to the video and currency buttons, initialises the free
 * button and starts hidden. Show fills the localized description parameters, picks either the free
 * button alone or the video and currency pair, and reveals the holder. InitialSetup gives both
 * backgrounds the shared popup material.
 */
using I2.Loc;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISpeedUpPopupVisualManager : UIRefreshableItem
{
    [SerializeField, Required]
    UIOrange3DButtonVisuals videoButton;
    [SerializeField, Required]
    UIOrange3DButtonVisuals freeButton;
    [SerializeField, Required]
    UIPurple3DButtonVisuals currencyButton;
    [SerializeField, Required]
    TextMeshProUGUI currencyButtonText;
    [SerializeField, Required]
    GameObject holder;
    [SerializeField, Required]
    LocalizationParamsManager descriptionTextParams;
    [SerializeField, Required]
    Image titleBg;
    [SerializeField, Required]
    Image contentBg;
    public void Init(ShouldBeButtonActive shouldBeVideoButtonActive, ShouldBeButtonActive shouldBeCurrencyButtonActive)
    {
        videoButton.Init(shouldBeVideoButtonActive);
        currencyButton.Init(shouldBeCurrencyButtonActive);
        freeButton.Init();
        Hide();
    }
    public void Show(bool isFree, int multiplier, int seconds)
    {
        // The description's MULTIPLIER and TIME parameters take the arguments as text, so
        // multiplier 2 and seconds 300 become "2" and "300".
        descriptionTextParams.SetParameterValue("MULTIPLIER", multiplier.ToString(), true);
        descriptionTextParams.SetParameterValue("TIME", seconds.ToString(), true);
        // A free offer makes the free button the only choice; otherwise the video and currency
        // buttons show and the free one hides.
        videoButton.gameObject.SetActive(!isFree);
        freeButton.gameObject.SetActive(isFree);
        currencyButton.gameObject.SetActive(!isFree);
        holder.SetActive(true);
        // The cost label is reread on every Show, so it reflects the current value of
        // RV.RV.VideoSkipPremiumCashCost.
        currencyButtonText.text = RV.RV.VideoSkipPremiumCashCost.ToString();
    }
    public void Hide()
    {
        holder.SetActive(false);
    }
    public GameObject GetClaimForFreeButton()
    {
        return freeButton.gameObject;
    }

    public override void InitialSetup()
    {
        titleBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.StoryNotePopupBg);
        contentBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.StoryNotePopupBg);
    }
    public override void RefreshTheme(UITheme theme)
    {
        
    }
}
