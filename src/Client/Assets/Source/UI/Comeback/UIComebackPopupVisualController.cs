/*
 * Runs the comeback popup, which offers up to three rewarded-video double-ups on the income earned
 * while away. Init takes that income and the time away in seconds. It sets the time-based
 * description term and parameters, resets the double-up state, fills the texts and hands the
 * buttons an ad-readiness check. Each fully watched video doubles cashToClaim and redraws the
 * texts. Closing or claiming logs analytics, grants only the extra cash above the base income and
 * hides the popup.
 */
using System;
using IdleCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using SelbeDor;
using I2.Loc;

public class UIComebackPopupVisualController : UIRefreshableItem
{
    // REFERENCES :

    [SerializeField, Required]
    private Image titleBg;
    [SerializeField, Required]
    private Image mainAreaBg;
    [SerializeField, Required]
    private TextMeshProUGUI title;
    [SerializeField, Required]
    private TextMeshProUGUI titleShadow;
    [SerializeField, Required]
    private UIPopupExitButton popupExitButton;
    [SerializeField, Required]
    private UIComebackPopupButtonsVisualController buttonsController;
    [SerializeField, Required]
    private TextMeshProUGUI firstDescriptionText;
    [SerializeField, Required]
    private TextMeshProUGUI firstCashText;
    [SerializeField, Required]
    private TextMeshProUGUI secondDescriptionText;
    [SerializeField, Required]
    private TextMeshProUGUI secondCashText;
    [SerializeField, Required]
    private GameObject secondTextsHolder;
    [SerializeField, Required]
    private LocalizationParamsManager localizationParamsManager;
    [SerializeField, Required]
    private Localize titleLocalize;
    [SerializeField, Required]
    private Localize titleShadowLocalize;
    [SerializeField, Required]
    private Localize firstDescriptionLocalize;
    [SerializeField, Required]
    private Localize secondDescriptionLocalize;

    // VARIABLES :
    private double baseIncome;
    /// <summary>
    /// Starts equal to baseIncome and doubles on each collected double-up, e.g. 100 -&gt; 200 -&gt;
    /// 400 -&gt; 800 after all three.
    /// </summary>
    private double cashToClaim;
    private const int maxDoubleUpOffers = 3;

    /// <summary>
    /// Counts down from maxDoubleUpOffers; at zero the second text block and the double-up buttons
    /// are hidden.
    /// </summary>
    private int doubleUpOffertsLeft = maxDoubleUpOffers;
    private bool isFirstDoubleUpOffer = true;

    // METHODS :
    public void Init(double income, double time)
    {
        // Must run before RefreshAllTexts: the first-offer branch there leaves
        // firstDescriptionLocalize alone, relying on the time-based term set here.
        SetLocalizationDynamicParameters(time);
        baseIncome = income;
        cashToClaim = income;
        doubleUpOffertsLeft = maxDoubleUpOffers;
        isFirstDoubleUpOffer = true;

        RefreshAllTexts(income, time);
        // Passes the ad-readiness check as a callback, so the buttons controller can query it
        // whenever it needs to.
        buttonsController.Init(IsDoubleUpButtonActive);

        Offers.ComebackBonus.Displayed.LogEvent();
    }

    public override void InitialSetup()
    {
        titleBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.StoryNotePopupBg);
        mainAreaBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.StoryNotePopupBg);
    }

    public override void RefreshTheme(UITheme theme)
    {
        title.color = theme.PopupsTitleTextColor;
        titleShadow.color = theme.PopupsTitleTextShadowColor;

        firstDescriptionText.color = theme.ComebackPopupDescriptionTextsColor;
        secondDescriptionText.color = theme.ComebackPopupDescriptionTextsColor;
        firstCashText.color = theme.ComebackPopupCashTextsColor;
        secondCashText.color = theme.ComebackPopupCashTextsColor;
    }

    public void OnDoubleUpButton()
    {
        // If no rewarded video is ready the press does nothing; nothing is doubled without a
        // watched video.
        if (Singleton<JalvoVio.AdAdapter>.Instance.IsRewardedVideoReady())
        {
            Singleton<JalvoVio.AdAdapter>.Instance.ShowRewardedVideo(OnVideoWatched);
        }
    }

    private void OnVideoWatched(bool wasFullyWatched)
    {
        // A skipped or interrupted video grants nothing and keeps the offer count unchanged.
        if (wasFullyWatched)
        {
            OnDoubleUpCollected();
        }
    }

    private void OnDoubleUpCollected()
    {
        doubleUpOffertsLeft--;

        isFirstDoubleUpOffer = false;

        cashToClaim *= 2;

        RefreshAllTexts(cashToClaim);
    }

    /// <summary>
    /// The cashToClaim parameter shadows the field; callers pass the current amount to show.
    /// </summary>
    private void RefreshAllTexts(double cashToClaim, double time = 0)
    {
        firstCashText.text = $"{(GetComebackIncome(cashToClaim))} <sprite=0>";
        // The second line previews the amount after one more double-up, e.g. 400 shows 800.
        secondCashText.text = $"{(GetComebackIncome(cashToClaim * 2))} <sprite=0>?";

        if (isFirstDoubleUpOffer)
        {
            secondDescriptionLocalize.SetTerm(TermManager.ComebackPopupFirstText2);
            titleLocalize.SetTerm(TermManager.ComebackPopupFirstTitle);
            titleShadowLocalize.SetTerm(TermManager.ComebackPopupFirstTitle);
        }
        else
        {
            firstDescriptionLocalize.SetTerm(TermManager.ComebackPopupNextText1);
            secondDescriptionLocalize.SetTerm(TermManager.ComebackPopupNextText2);
            titleLocalize.SetTerm(TermManager.ComebackPopupNextTitle);
            titleShadowLocalize.SetTerm(TermManager.ComebackPopupNextTitle);
        }
        // Once all three double-ups are used, the "double again" preview and its buttons are
        // hidden.
        secondTextsHolder.SetActive(doubleUpOffertsLeft > 0);
        buttonsController.SetButtonsActive(doubleUpOffertsLeft > 0);
    }

    public void OnCloseButton()
    {
        // Any double-up taken counts as a collection, logged with the number of doubles (3 minus
        // offers left); none taken logs a skip.
        if (doubleUpOffertsLeft < maxDoubleUpOffers)
        {
            Offers.ComebackBonus.Collected.LogEvent(maxDoubleUpOffers - doubleUpOffertsLeft);
        }
        else
        {
            Offers.ComebackBonus.Skipped.LogEvent();
        }
        AddAditionalCash();
        Hide();
    }

    public void OnClaimButton()
    {
        Offers.ComebackBonus.Collected.LogEvent(maxDoubleUpOffers - doubleUpOffertsLeft);
        AddAditionalCash();
        Hide();
    }

    private void AddAditionalCash()
    {
        // Only the gain from doubling is granted here, e.g. base 100 doubled twice to 400 passes
        // 300; with no double-up it passes 0.
        Singleton<IdleCoreManager>.Instance.UIWriter.ClaimDoubleUpVideoBonus(cashToClaim - baseIncome);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
        // Clears the global flag so other popups may open again.
        PopupManager.Instance.IsAnyPopUpActive = false;
    }

    private string GetComebackTime(double time)
    {
        TimeSpan comebackTimeSpan = TimeSpan.FromSeconds(time);
        int comebackDays = comebackTimeSpan.Days;
        int comebackHours = comebackTimeSpan.Hours;
        int comebackMinutes = comebackTimeSpan.Minutes;

        string result = string.Empty;

        if (comebackDays != 0)
        {
            result = $"{comebackDays}d {comebackHours}h {comebackMinutes}m";
        }
        else if (comebackHours != 0)
        {
            result = $"{comebackHours}h {comebackMinutes}m";
        }
        else if (comebackMinutes > 5)
        {
            result = $"{comebackMinutes}m";
        }

        return result;
    }

    private void SetLocalizationDynamicParameters(double time)
    {
        TimeSpan comebackTimeSpan = TimeSpan.FromSeconds(time);
        int comebackDays = comebackTimeSpan.Days;
        int comebackHours = comebackTimeSpan.Hours;
        int comebackMinutes = comebackTimeSpan.Minutes;

        // TimeSpan.Days counts whole days, while Hours (0-23) and Minutes (0-59) are remainders.
        // 3000 s gives 0d 0h 50m and the minutes-only term; 7200 s gives 0d 2h 0m and the
        // hours-minutes term; 90000 s gives 1d 1h 0m and the days-hours-minutes term.
        if (comebackDays < 1 && comebackHours < 1)
        {
            firstDescriptionLocalize.SetTerm(TermManager.ComebackPopupFirstText1M);
        }
        else if (comebackDays < 1 && comebackHours > 0)
        {
            firstDescriptionLocalize.SetTerm(TermManager.ComebackPopupFirstText1HM);
        }
        else
        {
            firstDescriptionLocalize.SetTerm(TermManager.ComebackPopupFirstText1DHM);
        }

        // All three parameters are always set, whichever term was chosen; the term decides which
        // of them it shows.
        localizationParamsManager.SetParameterValue("DAYS", comebackDays.ToString());
        localizationParamsManager.SetParameterValue("HOURS", comebackHours.ToString());
        localizationParamsManager.SetParameterValue("MINUTES", comebackMinutes.ToString());
    }

    private string GetComebackIncome(double income)
    {
        // Relies on the implicit conversion from double to Cash, which supplies a number and a
        // magnitude suffix for display.
        Cash incomeCash = income;
        string result = $"{incomeCash.ValueAsString().value} {incomeCash.ValueAsString().suffix}";
        return result;
    }

    private bool IsDoubleUpButtonActive()
    {
        return Singleton<JalvoVio.AdAdapter>.Instance.IsRewardedVideoReady();
    }   
}
