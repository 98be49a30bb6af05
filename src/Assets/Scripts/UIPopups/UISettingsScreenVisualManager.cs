/*
 * Visual side of the settings screen. Init shows only the iOS or the Android object list for the
 * current platform, moves the skip-tutorial button on Android and fills the USER_ID text
 * parameter. It also initializes the yellow achievements button and every blue button. Music and
 * SFX each have an on icon and an off icon that are always set opposite. Theme refresh recolours
 * the background and both platform darker backgrounds.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using TMPro;
using Tutorial;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class UISettingsScreenVisualManager : UIRefreshableItem
{
    [SerializeField, Required] private GameObject musicIconOn;
    [SerializeField, Required] private GameObject musicIconOff;
    [SerializeField, Required] private GameObject sfxIconOn;
    [SerializeField, Required] private GameObject sfxIconOff;
    [SerializeField, Required] private TextMeshProUGUI userIDText;
    [SerializeField, Required] private GameObject withdrawConsentButton;
    [SerializeField, Required] private GameObject skipTutorialButton;
    [SerializeField, Required] private Transform secondLayoutButtons;
    [SerializeField, Required] private Image bgImage;
    [SerializeField, Required] private Image bgDarkerImageIOS;
    [SerializeField, Required] private Image bgDarkerImageAndroid;
    [SerializeField, Required] private Image titleBg;
    [SerializeField, Required] private List<UIBlueSettings3DButtonVisuals> blueButtons;
    [SerializeField, Required] private UIYellowSettings3DButtonVisuals achievementsButton;
    [SerializeField, Required] private LocalizationParamsManager userIDTextParams;
    [SerializeField, Required] private List<GameObject> androidObjects;
    [SerializeField, Required] private List<GameObject> iosObjects;

    public void Init(string userID)
    {
        ManagePlatformDependentObjects();
        ManageSkipTutorialButton();
        SetUserID(userID);
        achievementsButton.Init();
        blueButtons.ForEach(x => x.Init());
    }

    /// <summary>
    /// Runs each frame, so the skip-tutorial button appears and disappears with
    /// TutorialController.IsEnable without being told.
    /// </summary>
    void Update()
    {
        skipTutorialButton.SetActive(TutorialController.IsEnable);
    }

    public override void InitialSetup()
    {
        titleBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.TextBackground);
    }

    public override void RefreshTheme(UITheme theme)
    {
        bgImage.color = theme.SettingsBgColor;
        bgDarkerImageIOS.color = theme.SettingsBgDarkerColor;
        bgDarkerImageAndroid.color = theme.SettingsBgDarkerColor;
    }

    public void SetMusicState(bool on)
    {
        musicIconOn.SetActive(on);
        musicIconOff.SetActive(!on);
    }

    public void SetSfxState(bool on)
    {
        sfxIconOn.SetActive(on);
        sfxIconOff.SetActive(!on);
    }

    private void ManagePlatformDependentObjects()
    {
        bool isAppleDevice = PlatformRecognition.IsAppleDevice;

        // Apple devices get the iOS objects and every other platform gets the Android ones. Both
        // lists are set, so neither stays in its prefab state.
        iosObjects.ForEach(x => x.SetActive(isAppleDevice));
        androidObjects.ForEach(x => x.SetActive(!isAppleDevice));
    }
    
    private void ManageSkipTutorialButton()
    {
        // On Android devices the button is moved among the second layout's buttons. Elsewhere it
        // stays where the prefab put it.
        if (PlatformRecognition.IsAndroidDevice)
            skipTutorialButton.transform.SetParent(secondLayoutButtons);
    }

    private void SetUserID(string userID)
    {
        userIDTextParams.SetParameterValue("USER_ID", userID);
    }
}
