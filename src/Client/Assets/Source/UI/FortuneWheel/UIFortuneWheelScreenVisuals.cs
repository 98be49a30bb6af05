/*
 * Drives the look of a fortune wheel screen: it gives several wheel images their own three-color
 * material instances once, then recolors them and swaps a pattern sprite and a background prefab
 * whenever a theme is applied. It also fills localized texts through parameter managers: the bonus
 * hours on the add-hours button, a countdown timer whose term depends on which time units are
 * nonzero, and the spin button label with its inline sprite icon. RefreshTheme expects
 * InitialSetup to have run first, so that its SetColors calls reach the per-image materials
 * InitialSetup assigned.
 */
using System;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System.Collections.Generic;

public class UIFortuneWheelScreenVisuals : UIRefreshableItem
{
    [SerializeField, Required] 
    private UIFortuneWheelSpinButtonVisualController spinButtonController;
    [SerializeField, Required] 
    private Transform fortuneWheelBgHolder;
    [SerializeField, Required] 
    private Image fortuneWheelBgTopShadowImage;
    [SerializeField, Required] 
    private Image fortuneWheelFrameOuterImage;
    [SerializeField, Required] 
    private Image fortuneWheelFrameMiddleImage;
    [SerializeField, Required] 
    private Image fortuneWheelFrameCenterImage;
    [SerializeField, Required] 
    private Image fortuneWheelFramePatternImage;
    [SerializeField, Required] 
    private Image fortuneWheelBodyBgImage;
    [SerializeField, Required] 
    private Image fortuneWheelBodyShadowBigImage;
    [SerializeField, Required] 
    private Image fortuneWheelBodyShadowSmallImage;
    [SerializeField, Required] 
    private Image fortuneWheelPointerImage;
    [SerializeField, Required] 
    private Image fortuneWheelPointerBgImage;
    [SerializeField, Required] 
    private Image fortuneWheelNumbersImage;
    [SerializeField, Required] 
    private Image fortuneWheelBonusImage;
    [SerializeField, Required] 
    private Image fortuneWheelProgressBarImage;
    [SerializeField, Required] 
    private Image currentProgressBarImage;
    [SerializeField, Required] 
    private Image predictedProgressBarImage;
    [SerializeField, Required] 
    private Image animationImage;
    [SerializeField, Required]
    private TextMeshProUGUI timerText;

    [SerializeField, Required] 
    private Localize spinButtonTextLocalize;
    [SerializeField, Required] 
    private Localize spinButtonShadowTextLocalize;
    [SerializeField, Required]
    private TextMeshProUGUI spinButtonIcon;
    [SerializeField, Required] 
    private Localize addHoursButtonTextLocalize;
    [SerializeField, Required] 
    private Localize timerTextLocalize;
    [SerializeField, Required]
    private LocalizationParamsManager addHoursButtonTextParams;
    [SerializeField, Required]
    private LocalizationParamsManager addHoursButtonShadowTextParams;
    [SerializeField, Required]
    private LocalizationParamsManager timerTextParams;

    public void Init(float hoursBonus, Tutorial.TutorialData tutorialData)
    {
        // Hands the spin button object to the tutorial data, so tutorialData must not be null.
        tutorialData.SpinButton = spinButtonController.gameObject;
        // The same text goes to the button label and its shadow so both stay identical.
        // float.ToString uses the current culture, so 1.5 may appear as "1,5".
        addHoursButtonTextParams.SetParameterValue("BONUS_HOURS", hoursBonus.ToString());
        addHoursButtonShadowTextParams.SetParameterValue("BONUS_HOURS", hoursBonus.ToString());
        spinButtonController.Init();
    }

    public override void InitialSetup()
    {
        // Each recolored image gets its own material, so colors set on one image do not leak into
        // the others. The animation image instead gets a shared global material that RefreshTheme
        // never recolors.
        fortuneWheelBgTopShadowImage.material = MaterialsFactory.Instance.GetNewInstantiatedMaterial(InstantiableMaterialType.ObjectWith3Colors);
        fortuneWheelFrameOuterImage.material = MaterialsFactory.Instance.GetNewInstantiatedMaterial(InstantiableMaterialType.ObjectWith3Colors);
        fortuneWheelFrameMiddleImage.material = MaterialsFactory.Instance.GetNewInstantiatedMaterial(InstantiableMaterialType.ObjectWith3Colors);
        fortuneWheelBodyBgImage.material = MaterialsFactory.Instance.GetNewInstantiatedMaterial(InstantiableMaterialType.ObjectWith3Colors);
        fortuneWheelPointerImage.material = MaterialsFactory.Instance.GetNewInstantiatedMaterial(InstantiableMaterialType.ObjectWith3Colors);
        fortuneWheelNumbersImage.material = MaterialsFactory.Instance.GetNewInstantiatedMaterial(InstantiableMaterialType.ObjectWith3Colors);
        animationImage.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SlowProgressAnimation);
    }

    public override void RefreshTheme(UITheme theme)
    {
        fortuneWheelBgTopShadowImage.material.SetColors(theme.FortuneWheelBgTopShadowColors);

        fortuneWheelFrameOuterImage.material.SetColors(theme.FortuneWheelFrameOuterColors);
        fortuneWheelFrameMiddleImage.material.SetColors(theme.FortuneWheelFrameMiddleColors);
        // Images without an instantiated material are tinted through Image.color rather than
        // material colors.
        fortuneWheelFrameCenterImage.color = theme.FortuneWheelFrameCenterColor;
        fortuneWheelFramePatternImage.sprite = theme.FortuneWheelFramePatternSprite;

        fortuneWheelBodyBgImage.material.SetColors(theme.FortuneWheelBodyBgColors);
        fortuneWheelBodyShadowBigImage.color = theme.FortuneWheelFrameShadowBigColor;
        fortuneWheelBodyShadowSmallImage.color = theme.FortuneWheelFrameShadowSmallColor;

        fortuneWheelPointerImage.material.SetColors(theme.FortuneWheelPointerColors);
        fortuneWheelPointerBgImage.color = theme.FortuneWheelPointerBg;
        fortuneWheelNumbersImage.material.SetColors(theme.FortuneWheelNumbersColors);
        // The bonus image, the progress bar frame and the timer text all share the theme's outline
        // color.
        fortuneWheelBonusImage.color = theme.FortuneWheelButtonsOutline;
        fortuneWheelProgressBarImage.color = theme.FortuneWheelButtonsOutline;
        timerText.color = theme.FortuneWheelButtonsOutline;

        // Replaces whatever background is under the holder with a fresh copy of the theme's
        // prefab.
        SetBg(theme.FortuneWheelBgGameObject);
        // With no pattern sprite, alpha is set to zero, because a Unity Image without a sprite
        // would otherwise draw a solid white rectangle.
        fortuneWheelFramePatternImage.color = fortuneWheelFramePatternImage.sprite == null ? Color.white.ChangeA(0f) : Color.white;
    }

    public void RefreshSpinButtonVariant(bool displayVideoIcon)
    {
        // Without the video icon, the exclamation-mark term and sprite index 1 are used; with it,
        // the plain term and sprite index 0 from the text's sprite asset.
        if (!displayVideoIcon)
        {
            spinButtonTextLocalize.SetTerm(TermManager.FortuneWheelSpinButtonExclamationMark);
            spinButtonShadowTextLocalize.SetTerm(TermManager.FortuneWheelSpinButtonExclamationMark);
            spinButtonIcon.text = "<sprite=1>";
        }
        else
        {
            spinButtonTextLocalize.SetTerm(TermManager.FortuneWheelSpinButton);
            spinButtonShadowTextLocalize.SetTerm(TermManager.FortuneWheelSpinButton);
            spinButtonIcon.text = "<sprite=0>";
        }
    }

    public void RefreshTimerText(TimeSpan timeLeft)
    {
        // These are TimeSpan components, not totals: Hours ranges from 0 to 23 and days are
        // dropped. For example, 1 day 2 h 5 min shows 2 hours.
        timerTextParams.SetParameterValue("HOURS", timeLeft.Hours.ToString());
        timerTextParams.SetParameterValue("MINUTES", timeLeft.Minutes.ToString());
        timerTextParams.SetParameterValue("SECONDS", timeLeft.Seconds.ToString());

        // The largest nonzero unit picks the term. For example, 0:05:30 gives the MS term, and
        // 0:00:30 gives the S term.
        if (timeLeft.Hours > 0)
        {
            timerTextLocalize.SetTerm(TermManager.FortuneWheelTimerHMS);
        }            
        else if (timeLeft.Minutes > 0)
        {
            timerTextLocalize.SetTerm(TermManager.FortuneWheelTimerMS);
        }
        else
        {
            timerTextLocalize.SetTerm(TermManager.FortuneWheelTimerS);
        }
    }

    public void SetProgressBars(TimeSpan timeLeft, int hoursBonus, int maxHours)
    {
        // For example, 6 h left, a 4 h bonus and a 24 h maximum give 0.25 current and 10/24 ≈
        // 0.417 predicted. Image.fillAmount clamps values to 0..1, so a prediction past the
        // maximum shows a full bar. A maxHours of zero yields a float infinity, or NaN, rather
        // than an exception.
        float currentProgress = (float)timeLeft.TotalHours / maxHours;
        float predictedProgress = ((float)timeLeft.TotalHours + hoursBonus) / maxHours;
        currentProgressBarImage.fillAmount = currentProgress;
        predictedProgressBarImage.fillAmount = predictedProgress;
    }

    private void SetBg(GameObject prefab)
    {
        // The children are copied first because DestroyImmediate detaches a child at once, which
        // would shift GetChild indices during a direct loop.
        List<Transform> themeBg = new List<Transform>();

        for (int i = 0; i < fortuneWheelBgHolder.childCount; i++)
        {
            themeBg.Add(fortuneWheelBgHolder.GetChild(i));
        }

        foreach (Transform bgObject in themeBg)
        {
            // Outside play mode in the editor, Destroy is not allowed, so DestroyImmediate is
            // used. At runtime, Destroy removes objects at the end of the frame.
            if (PlatformRecognition.IsEditor && !PlatformRecognition.IsPlaying)
            {
                DestroyImmediate(bgObject.gameObject);
            }
            else
            {
                Destroy(bgObject.gameObject);
            }
        }

        // The new background is parented to the holder, and its scale is reset to one so that any
        // scale stored on the prefab does not carry over.
        GameObject themeBgPrefab = Instantiate(prefab, fortuneWheelBgHolder);
        themeBgPrefab.transform.localScale = Vector3.one;
    }
}
