/*
 * Keeps a scene-wide registry of materials keyed by enum type, in two kinds. Global entries each
 * get one shared copy of their source material when Init runs from Awake, and RefreshTheme
 * recolors those shared copies in place, so every renderer holding one picks up a new theme
 * without being reassigned. Instantiable entries hand out a fresh copy on each request, which the
 * caller owns and which theme refreshes never touch. Lookups go through Instance, which searches
 * the scene in edit mode and otherwise returns the first factory that woke.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialsFactory : UIRefreshableItem
{
    private static MaterialsFactory _instance = null;

    /// <summary>
    /// Outside play mode in the editor, Awake has not set the static field, so the getter searches
    /// the scene on each access. At runtime it returns the cached first instance, which is null
    /// before any factory's Awake has run.
    /// </summary>
    public static MaterialsFactory Instance {
        get {
            if (PlatformRecognition.IsEditor && !PlatformRecognition.IsPlaying) {
                return FindObjectOfType<MaterialsFactory>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Each entry's shared copy is created by Init and recolored by RefreshTheme.
    /// </summary>
    [SerializeField]
    private List<GlobalMaterial> globalMaterials = new List<GlobalMaterial>();
    /// <summary>
    /// These are templates only; nothing is copied until GetNewInstantiatedMaterial asks for a
    /// type.
    /// </summary>
    [SerializeField]
    private List<InstantiableMaterial> instantiableMaterials = new List<InstantiableMaterial>();

    [System.Serializable]
    public class GlobalMaterial
    {
        public GlobalMaterialType type;
        
        public Material original;

        public GlobalMaterial()
        {
        }

        
        public GlobalMaterial(Material original, GlobalMaterialType type)
        {
            this.original = original;
            this.type = type;
        }

        /// <summary>
        /// Null until CreateInstance runs; only the class can set it, so callers cannot swap the
        /// shared copy.
        /// </summary>
        public Material instance {
            get;
            private set;
        }

        /// <summary>
        /// Each call replaces the shared copy with a new one made from original, so materials
        /// handed out earlier no longer receive theme refreshes.
        /// </summary>
        public void CreateInstance()
        {
            instance = new Material(original);
        }
    }

    [System.Serializable]
    public class InstantiableMaterial
    {
        public InstantiableMaterialType type;
        
        public Material original;

        public InstantiableMaterial(Material original, InstantiableMaterialType type)
        {
            this.original = original;
            this.type = type;
        }

        /// <summary>
        /// Every call returns a separate copy, and RefreshTheme never reaches it.
        /// </summary>
        public Material GetNewInstance()
        {
            return new Material(original);
        }
    }

    public void Awake()
    {
        // A second factory destroys its whole GameObject, not just this component, and skips Init.
        if (_instance != null) {
            Destroy(base.gameObject);
            return;
        }
        _instance = base.gameObject.GetComponent<MaterialsFactory>();
        Init();
    }

    /// <summary>
    /// Maps each global material type to a colour preset and applies it with SetColors. Most
    /// presets come from the theme passed in. CoinActive, BlueSettingsButton, YellowSettingsButton,
    /// PurpleSettingsButton and ButtonPurpleColors read from generals instead, so they look the
    /// same under every theme.
    /// </summary>
    private void RefreshGlobalMaterial(GlobalMaterialType type, Material material, UITheme theme, Generals generals)
    {
        switch (type) {
            case GlobalMaterialType.ButtonColors:
                material.SetColors(theme.StandardButtonColors);
                break;
            
            case GlobalMaterialType.SecondaryButtons:
                material.SetColors(theme.StandardSecondaryButtonsPreset);
                break;
            
            case GlobalMaterialType.SecondaryButtonsDisabled:
                material.SetColors(theme.StandardSecondaryButtonsDisabledPreset);
                break;
            
            case GlobalMaterialType.DisabledButtonColors:
                material.SetColors(theme.DisabledStandardButtonColors);
                break;
            
            case GlobalMaterialType.HeaderMultiBuyButtonColors:
                material.SetColors(theme.StoryNotePopupExitButtonColors);
                break;
            
            case GlobalMaterialType.IconClickedColors:
                material.SetColors(theme.IconClickedColors);
                break;
            
            case GlobalMaterialType.IconColors:
                material.SetColors(theme.IconColors);
                break;
            
            case GlobalMaterialType.NextWorldButton:
                material.SetColors(theme.NextWorldButtonColors);
                break;
            
            case GlobalMaterialType.NextWorldDisabled:
                material.SetColors(theme.NextWorldDisabledButtonColors);
                break;

            case GlobalMaterialType.Panel:
                material.SetColors(theme.StandardPanelPreset);
                break;
            
            case GlobalMaterialType.PanelBottom:
                material.SetColors(theme.StandardBottomPanelButtonsPreset);
                break;
            
            case GlobalMaterialType.PanelBottomButtonColors:
                material.SetColors(theme.StandardBottomPanelPressedButtonsBottomPartPreset);
                break;
            
            case GlobalMaterialType.PanelBottomButtonTop:
                material.SetColors(theme.StandardBottomPanelPressedButtonsTopPartPreset);
                break;
            
            case GlobalMaterialType.PanelSettingsButton:
                material.SetColors(theme.StandardSecondaryButtonsIconsPreset);
                break;
            
            case GlobalMaterialType.StoryNotePopupBg:
                material.SetColors(theme.StoryNotePopupNoteBgColors);
                break;
            
            case GlobalMaterialType.Logo:
                material.SetColors(theme.LogoPreset);
                break;
            
            case GlobalMaterialType.TextBackground:
                material.SetColors(theme.StandardText2ColorBackgroundPreset);
                break;
            
            case GlobalMaterialType.DarkTextBackground:
                material.SetColors(theme.StandardDarkText2ColorBackgroundPreset);
                break;
            
            case GlobalMaterialType.IconDisabledColors:
                material.SetColors(theme.IconDisabledColors);
                break;
            
            // These cases have no body so that the material is left unchanged without reaching the
            // error log in the default branch.
            case GlobalMaterialType.FastProgressAnimation:
                break;
            
            case GlobalMaterialType.SlowProgressAnimation:
                break;
            
            case GlobalMaterialType.CloudsInGarageAndStoryNote:
                material.SetColors(theme.StoryNotePopupCloudsColors);
                break;
            
            case GlobalMaterialType.GarageLockedBg:
                material.SetColors(theme.ScreenPanelLockedGarageColors);
                break;
            
            case GlobalMaterialType.CoinActive:
                material.SetColors(generals.CoinActiveColors);
                break;
            
            case GlobalMaterialType.CoinInactive:
                material.SetColors(theme.CoinInactiveColors);
                break;
            
            case GlobalMaterialType.SettingsFlagBg:
                material.SetColors(theme.SettingsFlagBgColors);
                break;
            
            case GlobalMaterialType.BlueSettingsButton:
                material.SetColors(generals.SettingsBlueButtonColors);
                break;
            
            case GlobalMaterialType.ShopAndInappPopupBg:
                material.SetColors(theme.ShopPopupNoteBgColors);
                break;
            
            case GlobalMaterialType.DiamondActive:
                material.SetColors(theme.ShopDiamondActiveColors);
                break;
            
            case GlobalMaterialType.DiamondInactive:
                material.SetColors(theme.ShopDiamondInactiveColors);
                break;
            
            case GlobalMaterialType.YellowSettingsButton:
                material.SetColors(generals.SettingsYellowButtonColors);
                break;

            case GlobalMaterialType.PanelBottomDisabled:
                material.SetColors(theme.BottomPanelDisabled);
                break;
            
            case GlobalMaterialType.PurpleSettingsButton:
                material.SetColors(generals.SettingsPurpleButtonColors);
                break;
            case GlobalMaterialType.ButtonPurpleColors:
                material.SetColors(generals.ButtonPurpleColors);
                break;
            // Types whose names contain DEPRECATED fall through quietly. Any other type without a
            // case logs an error and leaves the material as it was.
            default:
                if (!type.ToString().Contains("DEPRECATED")) {
                    Debug.LogError("No refresh code for material: " + type.ToString());
                }
                break;
        }
    }

    /// <summary>
    /// Runs from Awake; until it has run, GetGlobalMaterial returns null for every type because no
    /// shared copy exists yet.
    /// </summary>
    public void Init()
    {
        foreach (GlobalMaterial gm in globalMaterials) {
            gm.CreateInstance();
        }
    }

    private void RefreshGlobalMaterials(UITheme theme)
    {
        foreach (GlobalMaterial gm in globalMaterials) {
            // Generals is read from the global theme database on every refresh, not from the theme
            // argument.
            RefreshGlobalMaterial(gm.type, gm.instance, theme, DBs.UIThemeDB.Generals);
        }
    }

    /// <summary>
    /// Returns the shared copy, so any change the caller makes affects every user of that type.
    /// When two entries share a type, only the first is returned, though RefreshGlobalMaterials
    /// recolors both. A type with no entry gives null.
    /// </summary>
    public Material GetGlobalMaterial(GlobalMaterialType type)
    {
        GlobalMaterial found = globalMaterials.Find(x => x.type == type);
        if (found != null) {
            return found.instance;
        }

        return null;
    }

    /// <summary>
    /// A type with no entry gives null; otherwise the caller receives a new material of its own.
    /// </summary>
    public Material GetNewInstantiatedMaterial(InstantiableMaterialType type)
    {
        InstantiableMaterial found = instantiableMaterials.Find(x => x.type == type);
        if (found != null) {
            return found.GetNewInstance();
        }

        return null;
    }

    public override void InitialSetup()
    {
    }

    /// <summary>
    /// Recolors the existing shared copies and creates no new materials.
    /// </summary>
    public override void RefreshTheme(UITheme theme)
    {
        RefreshGlobalMaterials(theme);
    }
}
