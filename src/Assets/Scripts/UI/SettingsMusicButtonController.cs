/*
 * Shows the music setting as a two-position toggle and keeps DeviceData.Music in step with it. A
 * child DraggableButton reports clicks and drag ends. Awake records the resting positions of the
 * background and icons, and MuteMusic and UnmuteMusic use them to move the pieces, recolor the
 * icons and set the ON/OFF text. Init shows the stored setting, while clicks and drags write the
 * new setting and then raise SoundPlayer.OnSFXChanged.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsMusicButtonController : MonoBehaviour
{
    [SerializeField]
    private Image mainBG;
    [SerializeField]
    private Image secondBG;
    [SerializeField]
    private float mainBGOffset;
    [SerializeField]
    private Image normalIcon;
    [SerializeField]
    private Image mutedIcon;
    [SerializeField]
    private float iconOffset;
    [SerializeField]
    private TextMeshProUGUI stateText;

    private float mutedMainBGPosX;
    private float unmutedMainBGPosX;
    private float chosenIconPosY;
    private float notSelectedIconPosY;
    
    private bool isMuted;

    private void Awake()
    {
        // The same handlers are removed in OnDestroy; both lookups take the first DraggableButton
        // found under this object.
        GetComponentInChildren<DraggableButton>().OnMouseDragEnded += OnMouseDragEndedAction;
        GetComponentInChildren<DraggableButton>().OnMouseClick += OnClick;
        // These readings assume the prefab is laid out in the unmuted pose: normal icon raised and
        // background at its unmuted x.
        chosenIconPosY = normalIcon.transform.localPosition.y;
        notSelectedIconPosY = normalIcon.transform.localPosition.y - iconOffset;
        unmutedMainBGPosX = mainBG.transform.localPosition.x;
        // For example an unmuted x of 40 with an offset of 80 gives a muted x of -40.
        mutedMainBGPosX = mainBG.transform.localPosition.x - mainBGOffset;
    }

    private void OnDestroy()
    {
        GetComponentInChildren<DraggableButton>().OnMouseDragEnded -= OnMouseDragEndedAction;
        GetComponentInChildren<DraggableButton>().OnMouseClick -= OnClick;
    }

    private void OnMouseDragEndedAction()
    {
        UIVisualInfo info = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.WorldID];

        // After a drag the background's final x decides the state: x 10 counts as on and snaps to
        // the unmuted position, x -5 counts as off.
        if (mainBG.transform.localPosition.x >= 0.0f)
        {
            DeviceData.Music = true;
            UnmuteMusic(info);
        }
        else
        {
            DeviceData.Music = false;
            MuteMusic(info);
        }

        SoundPlayer.OnSFXChanged.Invoke();
    }

    public void OnClick()
    {
        // Refresh reads the flag before it flips, so it draws the opposite of the old state, which
        // is the state being switched to.
        Refresh();
        DeviceData.Music = !DeviceData.Music;
        SoundPlayer.OnSFXChanged.Invoke();
    }

    public void Init(UIVisualInfo info)
    {
        RefreshVisual(info);

        if (!DeviceData.Music)
        {
            MuteMusic(info);
        }
        else
        {
            UnmuteMusic(info);
        }
    }

    private void RefreshVisual(UIVisualInfo info)
    {
        mainBG.color = info.UpgradeButtonNormalMainBG;
        secondBG.color = info.UpgradeButtonNormalSecondBG;
        stateText.color = info.TextsColor;
    }

    private void Refresh()
    {
        UIVisualInfo info = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.WorldID];

        if (DeviceData.Music)
        {
            MuteMusic(info);
        }
        else
        {
            UnmuteMusic(info);
        }
    }

    private void MuteMusic(UIVisualInfo info)
    {
        isMuted = true;
        stateText.text = "OFF";
        mutedIcon.color = info.SettingsButtonIconColor;
        normalIcon.color = info.SettingsButtonIconColorDisabled;
        mutedIcon.transform.localPosition = mutedIcon.transform.localPosition.ChangeY(chosenIconPosY);
        normalIcon.transform.localPosition = normalIcon.transform.localPosition.ChangeY(notSelectedIconPosY);
        mainBG.transform.localPosition = mainBG.transform.localPosition.ChangeX(mutedMainBGPosX);
    }

    private void UnmuteMusic(UIVisualInfo info)
    {
        isMuted = false;
        stateText.text = "ON";
        normalIcon.color = info.SettingsButtonIconColor;
        mutedIcon.color = info.SettingsButtonIconColorDisabled;
        normalIcon.transform.localPosition = normalIcon.transform.localPosition.ChangeY(chosenIconPosY);
        mutedIcon.transform.localPosition = mutedIcon.transform.localPosition.ChangeY(notSelectedIconPosY);
        mainBG.transform.localPosition = mainBG.transform.localPosition.ChangeX(unmutedMainBGPosX);
    }
}
