/*
 * Keeps a shadow TextMeshPro label in step with a main label and colors both from the current
 * theme. Content and font are copied to the shadow whenever the main text differs from the last
 * copy; this is checked every frame and on a language change, so edits made straight to the main
 * label are caught too. Unless the shadow should show icons, sprite tags in the shadow copy are
 * wrapped in a fully transparent color. Colors come from four theme selectors given to Init,
 * chosen by the active flag, and are applied to the main entry plus any extra entries.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class UITextWithShadow : UIRefreshableItem
{
    [SerializeField, Required] TextWithShadowEntry mainTextEntry;
    [SerializeField, Required] List<TextWithShadowEntry> additionalTextEntriesForRecolor = new List<TextWithShadowEntry>();

    private bool hasShadowForIcons = false;
    private bool textsActive = true;
    private TextWithShadowColorMethods textWithShadowColorMethods = null;
    /// <summary>
    /// Last text copied to the shadow; comparing against it avoids rewriting the shadow label every
    /// frame.
    /// </summary>
    string lastShadowText;

    public string text { get => GetText(); set => SetTextForMainEntry(value); }

    public void Init(TextWithShadowColorMethods textWithShadowColorMethods, bool hasShadowForIcons = false)
    {
        this.textWithShadowColorMethods = textWithShadowColorMethods;
        this.hasShadowForIcons = hasShadowForIcons;
        // Subscribes to a static event; OnDestroy removes the handler so a destroyed component is
        // not called back.
        I2.Loc.LocalizationManager.OnLocalizeEvent += OnLanguageChanged;
    }

    private void OnDestroy()
    {
        I2.Loc.LocalizationManager.OnLocalizeEvent -= OnLanguageChanged;
    }

    private void OnLanguageChanged()
    {
        RefreshShadowIfTextChanged();
    }
    public override void InitialSetup()
    {
    }
    public override void RefreshTheme(UITheme theme)
    {
        RefreshColors();
    }

    void Update()
    {
        RefreshShadowIfTextChanged();
    }

    /// <summary>
    /// Polls because the main label can be changed directly, bypassing the text property and its
    /// shadow update.
    /// </summary>
    private void RefreshShadowIfTextChanged() 
    {
        if (mainTextEntry.NormalText.text != lastShadowText)
            SetShadowTextForMainEntry(mainTextEntry.NormalText.text);

        if (mainTextEntry.ShadowText != null && mainTextEntry.NormalText.font != mainTextEntry.ShadowText.font)
            SetShadowTextFontForMainEntry(mainTextEntry.NormalText.font);
    }

    private void SetTextForMainEntry(string text) 
    {
        mainTextEntry.NormalText.text = text;
        SetShadowTextForMainEntry(text);
    }

    private void SetShadowTextForMainEntry(string text) 
    {
        if (mainTextEntry.ShadowText != null)
        {
            if (hasShadowForIcons)
            {
                mainTextEntry.ShadowText.text = text;               
            }
            else 
            { 
                mainTextEntry.ShadowText.text = GetTextWithTransparentIcons(text);
            }
        }

        lastShadowText = text;
    }
    private void SetShadowTextFontForMainEntry(TMP_FontAsset font)
    {
        if (mainTextEntry.ShadowText != null)
            mainTextEntry.ShadowText.font = font;
    }
    private string GetText()
    {
        return mainTextEntry.NormalText.text;
    }

    public void RefreshTextsState(bool textsActive)
    {
        this.textsActive = textsActive;
        RefreshColors();
    }
    /// <summary>
    /// Does nothing until both a theme and the color selectors from Init are available, so calls
    /// made before then leave colors unchanged.
    /// </summary>
    public void RefreshColors()
    {
        if (currentTheme != null && textWithShadowColorMethods != null)
        {
            SetColor(GetNormalTexts(), textsActive ? textWithShadowColorMethods.getActiveNormalColor(currentTheme) : textWithShadowColorMethods.getInactiveNormalColor(currentTheme));
            SetColor(GetShadowTexts(), textsActive ? textWithShadowColorMethods.getActiveShadowColor(currentTheme) : textWithShadowColorMethods.getInactiveShadowColor(currentTheme));
        }
    }

    private void SetColor(List<TextMeshProUGUI> texts, Color color)
    {
        foreach (TextMeshProUGUI text in texts)
        {
            text.color = color;

            //Recolor vertexes without rebuilding
            text.enabled = false;
            text.enabled = true;
        }
    }
    private List<TextMeshProUGUI> GetNormalTexts()
    {
        List<TextMeshProUGUI> texts = new List<TextMeshProUGUI>();

        // Replaces the empty list created above; the main entry is appended last, after all
        // additional entries.
        texts = additionalTextEntriesForRecolor.Select(x => x.NormalText).ToList();
        texts.Add(mainTextEntry.NormalText);

        return texts;
    }
    private List<TextMeshProUGUI> GetShadowTexts()
    {
        List<TextMeshProUGUI> texts = new List<TextMeshProUGUI>();

        // Shadow labels are optional, so entries without one are skipped.
        texts = additionalTextEntriesForRecolor.FindAll(x => x.ShadowText != null).Select(x => x.ShadowText).ToList();
        if (mainTextEntry.ShadowText != null)
            texts.Add(mainTextEntry.ShadowText);

        return texts;
    }
    /// <summary>
    /// Only sprite indices 0 to 9 are wrapped: "&lt;sprite=3&gt;" becomes
    /// "&lt;color=#FFFFFF00&gt;&lt;sprite=3&gt;&lt;/color&gt;", keeping the icon's space while its
    /// alpha is zero, whereas "&lt;sprite=12&gt;" stays unchanged because no pattern matches it.
    /// </summary>
    static string GetTextWithTransparentIcons(string text)
    {
        string textWithTransparantIcons = text;
        for (int i = 0; i < 10; i++)
        {
            textWithTransparantIcons = textWithTransparantIcons.Replace("<sprite=" + i + ">", "<color=#FFFFFF00><sprite=" + i + "></color>");
        }
        return textWithTransparantIcons;
    }
}

[Serializable]
public class TextWithShadowEntry
{
    [SerializeField, Required] TextMeshProUGUI normalText;
    /// <summary>
    /// Not marked Required, so every use of the shadow label checks it for null.
    /// </summary>
    [SerializeField] TextMeshProUGUI shadowText;
    public TextMeshProUGUI NormalText { get => normalText; }
    public TextMeshProUGUI ShadowText { get => shadowText; }
}

/// <summary>
/// Holds four functions that pick a color from a theme: normal and shadow colors, each for the
/// active and inactive states.
/// </summary>
public class TextWithShadowColorMethods
{
    public Func<UITheme, Color> getActiveNormalColor;
    public Func<UITheme, Color> getInactiveNormalColor;
    public Func<UITheme, Color> getActiveShadowColor;
    public Func<UITheme, Color> getInactiveShadowColor;

    public TextWithShadowColorMethods(Func<UITheme, Color> getActiveNormalColor, Func<UITheme, Color> getInactiveNormalColor, Func<UITheme, Color> getActiveShadowColor, Func<UITheme, Color> getInactiveShadowColor)
    {
        this.getActiveNormalColor = getActiveNormalColor;
        this.getInactiveNormalColor = getInactiveNormalColor;
        this.getActiveShadowColor = getActiveShadowColor;
        this.getInactiveShadowColor = getInactiveShadowColor;
    }
}
