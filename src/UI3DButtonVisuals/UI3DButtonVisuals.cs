/*
 * Abstract base that keeps a 3D button's look in step with whether it should be active. Subclasses
 * supply the three material types and the text colour functions. InitialSetup caches the
 * materials, while Init stores an optional activity predicate and callback and prepares the
 * animation controller and shadowed texts. Every LateUpdate and theme refresh evaluates the
 * predicate and pushes the result to the normal image material, coins, callback, animation
 * controller, texts and optional shining effect.
 */
using System.Collections.Generic;
using System;
using IdleCore;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button3DClickAnimationController))]
public abstract class UI3DButtonVisuals : UIRefreshableItem
{
    [SerializeField]
    [Required]
    private Image normalImage;

    [SerializeField]
    [Required]
    private Image pressedImage;

    [SerializeField]
    private Image outlineImage;

    [SerializeField]
    [Required]
    private List<UICoinRefreshableItem> coinItems;

    [SerializeField]
    [Required]
    private Button3DClickAnimationController buttonAnimationController;

    [SerializeField]
    [Required]
    private List<UITextWithShadow> textsWithShadow;

    [SerializeField]
    private UIShiningEffect shiningEffect;

    private Cash cost;
    private ShouldBeButtonActive shouldBeButtonActive;
    private Action<bool, UITheme> refreshStuffWhenButtonStateChanged;
    private bool? lastButtonActive;

    protected abstract GlobalMaterialType GetActiveButtonMaterialType();
    protected abstract GlobalMaterialType GetClickedButtonMaterialType();
    protected abstract GlobalMaterialType GetDisabledButtonMaterialType();
    protected abstract TextWithShadowColorMethods GetTextWithShadowColorMethods();

    /// <summary>
    /// Both delegates may be null: a null predicate keeps the button active and a null callback is
    /// skipped. hasShadowForIcons goes unchanged to every shadowed text.
    /// </summary>
    public void Init(ShouldBeButtonActive shouldBeButtonActive = null, Action<bool, UITheme> refreshStuffWhenButtonStateChanged = null, bool hasShadowForIcons = false)
    {
        this.shouldBeButtonActive = shouldBeButtonActive;
        this.refreshStuffWhenButtonStateChanged = refreshStuffWhenButtonStateChanged;

        if(buttonAnimationController != null)
        {
            buttonAnimationController.Init();
        }

        foreach(UITextWithShadow textWithShadow in textsWithShadow)
        {
            textWithShadow.Init(GetTextWithShadowColorMethods(), hasShadowForIcons);
        }
    }

    public override void InitialSetup()
    {
        // Until this runs the cached materials are null, so a state refresh would assign null to
        // normalImage.
        activeButtonMaterial = MaterialsFactory.Instance.GetGlobalMaterial(GetActiveButtonMaterialType());
        clickedButtonMaterial = MaterialsFactory.Instance.GetGlobalMaterial(GetClickedButtonMaterialType());
        disabledButtonMaterial = MaterialsFactory.Instance.GetGlobalMaterial(GetDisabledButtonMaterialType());
        // The pressed image gets its material once here; only normalImage switches materials
        // later.
        pressedImage.material = clickedButtonMaterial;
    }

    public override void RefreshTheme(UITheme theme)
    {
        TryRefreshButtonState();

        if(outlineImage != null)
        {
            outlineImage.color = theme.FortuneWheelButtonsOutline;
        }

        // Disabling and re-enabling each image makes it redraw with its current material and
        // colour.
        normalImage.enabled = false;
        normalImage.enabled = true;

        pressedImage.enabled = false;
        pressedImage.enabled = true;

        if(outlineImage != null)
        {
            outlineImage.enabled = false;
            outlineImage.enabled = true;
        }
	}

	/// <summary>
	/// Runs every frame after Update, so the state reflects changes made that frame; it is
	/// reapplied even when unchanged.
	/// </summary>
	private void LateUpdate()
    {
        TryRefreshButtonState();
    }

    private void TryRefreshButtonState()
    {
        // With no predicate shouldBeActive is true; with one returning false, normalImage takes
        // the disabled material and coins lose colour.
        bool shouldBeActive = shouldBeButtonActive == null || shouldBeButtonActive();

        RefreshButtonState(shouldBeActive);

        lastButtonActive = shouldBeActive;
    }

    private Material activeButtonMaterial;
    private Material clickedButtonMaterial;
    private Material disabledButtonMaterial;

    private void RefreshButtonState(bool buttonActive)
    {
        if (buttonActive)
        {
            normalImage.material = activeButtonMaterial;
        }
        else
        {
            normalImage.material = disabledButtonMaterial;
        }

        coinItems.ForEach(x => x.SetIsColored(buttonActive));

        if (refreshStuffWhenButtonStateChanged != null)
        {
            refreshStuffWhenButtonStateChanged(buttonActive, currentTheme);
        }

        buttonAnimationController.RefreshButtonState(buttonActive);

        foreach(var textWithShadow in textsWithShadow)
        {
            textWithShadow.RefreshTextsState(buttonActive);
        }

        if(shiningEffect != null)
        {
            shiningEffect.SetVisible(buttonActive);
        }
    }
}
