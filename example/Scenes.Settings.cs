// The sound and settings scene data: sound, music, back key, network check, the debug console and
// the settings screen, as the scene file holds them.
using System;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static partial class Scenes
{
    // The back key's controller wakes before any BackButtonSupport registers with it.
    static partial void SoundRoots()
    {
        Root("BackButtonController", typeof(BackButtonController));
        Root("SoundManager", typeof(SoundManager));
        Root("MusicManager", typeof(MusicManager));
        Root("NetworkChecker", typeof(NetworkChecker));
    }

    static partial void DebugRoots()
    {
        Root("DebugConsole", typeof(DebugConsoleManager));
    }

    static partial void FillSettingsAndSound(Scene scene)
    {
        // the sound manager's player (its child "player"): one sound group per sound, and the group prefab an audio source
        var player = Get<SoundPlayer>(Get<SoundManager>(scene), "player");
        // Enum.GetValues lists the values in ascending numeric order, so there is one group per
        // SoundType value in that order, and a new SoundType gets its group with no change here.
        Set(player, "soundGroups", Enum.GetValues(typeof(SoundType)).Cast<SoundType>().Select(t => new SoundPlayer.SoundGroup { type = t }).ToList());
        // AudioSource allows several per object, so a prefab that already holds one would get a
        // second.
        Get<Transform>(player, "soundGroupPrefab").gameObject.AddComponent<AudioSource>();

        // the debug console: package and URL checked, its canvas with its panel (open the console, close the panel) and
        // its console (the tabs, one, "Gameplay", holding the debug menu with its buttons and input texts, and close),
        // wired in the canvas prefab
        var allowedDevices = Get<DebugConsoleAllowedDevices>(Get<DebugConsoleManager>(scene), "allowedDevices");
        Set(allowedDevices, "iosURLToCheck", "idleskiesdebug://");
        Set(allowedDevices, "androidAppBundleId", "com.examplestudio.idleskies.debug");
        var canvasPrefab = Get<GameObject>(Get<DebugConsoleManager>(scene), "consoleCanvasPrefab");
        var canvas = canvasPrefab.AddComponent<DebugConsoleCanvas>();
        var panel = Child(canvasPrefab, "panelHolder", typeof(RectTransform));
        Set(canvas, "panelHolder", panel);
        DebugButton(panel, "openConsoleButton", canvas.ShowConsole, "Debug console");
        DebugButton(panel, "closePanelButton", canvas.ClosePanel, "X");
        var console = Child(canvasPrefab, "consoleHolder", typeof(RectTransform));
        Set(canvas, "consoleHolder", console);
        DebugButton(console, "closeConsoleButton", canvas.CloseConsole, "Close");
        var tabs = Child(console, "tabsManager", typeof(DebugConsoleTabsManager));
        Set(canvas, "tabsManager", tabs.GetComponent<DebugConsoleTabsManager>());
        var tabContents = Child(console, "tabContentsHolder");
        Set(tabs.GetComponent<DebugConsoleTabsManager>(), "tabContentsHolder", tabContents.transform);
        var gameplay = Child(tabContents, "Gameplay", typeof(DebugConsoleGameplayTab), typeof(SkipTimeButtonsController), typeof(GoToWorldButtonController),
            typeof(AddCashButtonController), typeof(DebugBonusButtonsController), typeof(PrefsResetButtonController));
        // The console logic sits beside the holders, not under the console; both the tabs manager
        // and the clear-cloud-data button reach it.
        var consoleLogic = Child(canvasPrefab, "consoleLogic", typeof(DebugConsoleLogic)).GetComponent<DebugConsoleLogic>();
        Set(tabs.GetComponent<DebugConsoleTabsManager>(), "consoleLogic", consoleLogic);
        var skipTime = gameplay.GetComponent<SkipTimeButtonsController>();
        DebugButton(gameplay, "skip1hButton", skipTime.OnClick1);
        DebugButton(gameplay, "skip6hButton", skipTime.OnClick6);
        DebugButton(gameplay, "skip24hButton", skipTime.OnClick24);
        DebugButton(gameplay, "skip7dButton", skipTime.OnClick7d);
        var goToWorld = gameplay.GetComponent<GoToWorldButtonController>();
        Set(goToWorld, "worldIDtext", DebugInput(gameplay, "worldIDInput"));
        DebugButton(gameplay, "goToWorldButton", goToWorld.OnClick);
        var addCash = gameplay.GetComponent<AddCashButtonController>();
        Set(addCash, "amountText", DebugInput(gameplay, "cashInput"));
        DebugButton(gameplay, "addCashButton", addCash.OnClick);
        var bonuses = gameplay.GetComponent<DebugBonusButtonsController>();
        // Only the bonus controller keeps the Image that DebugButton returns; every other caller
        // drops it.
        bonuses.speedUpButtonBG = DebugButton(gameplay, "speedUpBonusButton", bonuses.OnSpeedUpBonusClick);
        bonuses.spinnerBonusBG = DebugButton(gameplay, "spinnerBonusButton", bonuses.OnSpinnerBonusClick);
        DebugButton(gameplay, "prefsResetButton", gameplay.GetComponent<PrefsResetButtonController>().OnClick);
        DebugButton(gameplay, "clearCloudDataButton", consoleLogic.OnClearCloudDataButton);
        // The tab button is a prefab of its own, handed to the tabs manager. Its click is
        // persistent like the debug buttons' clicks, so copies of it keep the listener.
        var tab = Prefab("DebugConsoleTab", typeof(RectTransform), typeof(Image), typeof(Button), typeof(DebugConsoleTab));
        Set(tab.GetComponent<DebugConsoleTab>(), "text", Child(tab, "text", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
        tab.GetComponent<Button>().onClick.AddPersistentListener(tab.GetComponent<DebugConsoleTab>().OnButton);
        Set(tabs.GetComponent<DebugConsoleTabsManager>(), "tabPrefab", tab);

        // the settings screen: what it shows lies under its holder, which Show and Hide switch; the scene saves it hidden
        var settings = Get<UISettingsScreenManager>(scene);
        var holder = Get<GameObject>(settings, "holder");
        // Hidden first: the children moved under it below are hidden with it, whatever their own
        // active flag says.
        holder.SetActive(false);
        var visual = Get<UISettingsScreenVisualManager>(settings, "visualManager");
        // SetParent with false keeps the local position, rotation and scale, so the visuals keep
        // their placement relative to the holder.
        visual.transform.SetParent(holder.transform, false);
        Get<Button>(settings, "hiddenDebugConsoleButton").transform.SetParent(holder.transform, false);

        var userID = Get<TextMeshProUGUI>(visual, "userIDText");
        // The user ID text carries its own Localize and params manager on its object; GetOrAdd
        // reuses them if they are already there.
        var userIDLocalize = GetOrAdd<Localize>(userID.gameObject);
        userIDLocalize.mTerm = "Settings/UserID";
        var userIDParams = GetOrAdd<LocalizationParamsManager>(userID.gameObject);
        // The separate params object the field pointed at goes. Destroy waits for the end of the
        // frame, but the field is repointed right away.
        UnityEngine.Object.Destroy(Get<LocalizationParamsManager>(visual, "userIDTextParams").gameObject);
        Set(visual, "userIDTextParams", userIDParams);

        // its close button, pressed by the back key too while the screen is shown
        var close = Child(holder, "closeButton", typeof(Button), typeof(ButtonClickSound), typeof(BackButtonSupport));
        close.GetComponent<Button>().onClick.AddListener(settings.Hide);
        // The back key presses this same Button, so it runs settings.Hide too.
        Set(close.GetComponent<BackButtonSupport>(), "button", close.GetComponent<Button>());

        // its buttons, each wired to its handler, and their labels
        var content = Child(holder, "content");
        Label(content, "Title", TermManager.GetScreenTitleTerm("Settings"));
        var music = Child(content, "musicButton");
        Wire(music, "Settings/Music", settings.OnMusicToggleButton);
        var sfx = Child(content, "sfxButton");
        Wire(sfx, "Settings/Sounds", settings.OnSFXToggleButton);
        // each switch's on and off icons lie on it, with the state they show
        Icon(music, Get<GameObject>(visual, "musicIconOn"), "Settings/On");
        Icon(music, Get<GameObject>(visual, "musicIconOff"), "Settings/Off");
        Icon(sfx, Get<GameObject>(visual, "sfxIconOn"), "Settings/On");
        Icon(sfx, Get<GameObject>(visual, "sfxIconOff"), "Settings/Off");
        Wire(Child(content, "privacyPolicyButton"), "Settings/PrivacyPolicy", settings.OnPrivacyPolicyButton);
        Wire(Child(content, "termsOfServiceButton"), "Settings/TermsOfService", settings.OnTermsOfServiceButton);
        var restore = Child(content, "restorePurchasesButton");
        Wire(restore, "Settings/RestorePurchases", settings.OnRestorePurchasesButton);
        // These three stay where the visual manager keeps them, not under content.
        Wire(Get<GameObject>(visual, "skipTutorialButton"), "Settings/SkipTutorial", settings.OnSkipTutorialButton);
        Wire(Get<GameObject>(visual, "withdrawConsentButton"), "Settings/WithdrawConsent", settings.OnWithdrawConsentButton);
        Wire(Get<UIYellowSettings3DButtonVisuals>(visual, "achievementsButton").gameObject, "Settings/Achievements", settings.OnAchievmentsButton);
        // The user ID text becomes a plain Button, with no click sound and no label, unlike the
        // buttons made by Wire.
        userID.gameObject.AddComponent<Button>().onClick.AddListener(settings.OnUserIDButton);
        Set(visual, "iosObjects", new System.Collections.Generic.List<GameObject> { restore });

        // the language switch (Android layout): the current language's name and, where a language has one, its optional
        // line, between the previous and next buttons
        var languages = Child(content, "Language", typeof(VerticalLayoutGroup));
        Label(languages, "Name", "Settings/Language");
        var optional = Label(languages, "Optional", "Settings/LanguageOptional");
        var languagesController = languages.AddComponent<UISettingsAndroidLanguagesNamesController>();
        Set(languagesController, "optionalText", optional);
        Set(languagesController, "layoutGroup", languages.GetComponent<VerticalLayoutGroup>());
        Wire(Child(languages, "previousButton"), "Settings/PreviousLanguage", languagesController.OnPreviousButton);
        Wire(Child(languages, "nextButton"), "Settings/NextLanguage", languagesController.OnNextButton);
        Set(visual, "androidObjects", new System.Collections.Generic.List<GameObject> { languages });
    }

    // a button with its click sound and its label
    private static void Wire(GameObject button, string term, UnityEngine.Events.UnityAction onClick)
    {
        var b = GetOrAdd<Button>(button);
        // The sound is added only when absent, so a button keeps a single ButtonClickSound.
        if (button.GetComponent<ButtonClickSound>() == null)
            button.AddComponent<ButtonClickSound>();
        b.onClick.AddListener(onClick);
        Label(button, "Text", term);
    }

    // a debug menu button, its background image coloured by some controllers, wired as the prefab holds it, with its plain label
    private static Image DebugButton(GameObject tab, string name, UnityEngine.Events.UnityAction onClick, string label = null)
    {
        var button = Child(tab, name, typeof(RectTransform), typeof(Image), typeof(Button));
        // Persistent rather than AddListener: these buttons live in the canvas prefab, and only
        // serialized listeners are copied when a prefab is instantiated.
        button.GetComponent<Button>().onClick.AddPersistentListener(onClick);
        // A null label leaves the button without a Text child, as with the skip and bonus buttons.
        if (label != null)
            Child(button, "Text", typeof(RectTransform), typeof(Text)).GetComponent<Text>().text = label;
        return button.GetComponent<Image>();
    }

    // a debug menu input field, whose typed text its controller reads
    private static Text DebugInput(GameObject tab, string name)
    {
        var input = Child(tab, name, typeof(RectTransform), typeof(InputField));
        // The Text returned is the InputField's child, the text it shows; the controller reads the
        // typed value from it.
        return Child(input, "Text", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
    }

    // an icon moved onto its button, showing its state
    private static void Icon(GameObject button, GameObject icon, string term)
    {
        icon.transform.SetParent(button.transform, false);
        Label(icon, "State", term);
    }
}
