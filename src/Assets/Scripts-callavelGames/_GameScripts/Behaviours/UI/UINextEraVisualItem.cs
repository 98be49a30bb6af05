/*
 * Handles the two ways to move from the current world to the next one: a normal advance, and a
 * "jump now" advance that a rewarded video or a free flag unlocks. Both button handlers first
 * check that a next world index exists below a fixed count of six. If it does not, they show a
 * coming-soon popup named after that world's theme. On success, the switch to the next world runs
 * inside a screen-fade callback through the core UIWriter, with a cost modifier that depends on
 * the path taken. Analytics events and a sound follow. Init hands this item and the jump button to
 * the tutorial data, and RefreshTheme retitles and tints the panel.
 */
using System.Linq;
using SelbeDor;
using JalvoVio;
using I2.Loc;
using IdleCore;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class UINextEraVisualItem : UIRefreshableItem
{
    [SerializeField, Required] private NextEraButtonController nextEraButtonController;
    [SerializeField, Required] private JumpNowButtonController jumpNowButtonController;

    [SerializeField, Required] private Image titleBg;
    [SerializeField, Required] private TMPro.TextMeshProUGUI title;
    [SerializeField, Required] private Image advanceTextBg;
    [SerializeField, Required] private TMPro.TextMeshProUGUI advanceText;
    [SerializeField, Required] private Image orBg;
    [SerializeField, Required] private TMPro.TextMeshProUGUI orText;

    [SerializeField, Required] private Localize localizeTitle;
    /// <summary>
    /// Multipliers handed to TryGoToNextWorld: 1 for the normal advance, 0.5 by default for a jump
    /// after a fully watched video.
    /// </summary>
    [SerializeField] private double normalCostModifier = 1;
    [SerializeField] private double fastCostmodifier = .5;


    /// <summary>
    /// World indices run 0 to 5. From WorldID 4 the player can go to 5, but from WorldID 5 the
    /// check 6 &lt; 6 fails and the popup shows instead.
    /// </summary>
    private const int availableWorldsCount = 6;

    /// <summary>
    /// When true, jump-now skips the ad and passes a cost modifier of 0.
    /// </summary>
    private bool freeJumpNow;

    public void Init(Tutorial.TutorialData tutorialData)
    {
        // Exposes the jump button object and this item to the tutorial before the button
        // controllers are initialised.
        tutorialData.JumpNowToNextEraButton = jumpNowButtonController.gameObject;
        tutorialData.NextEraVisualItem = this;
        nextEraButtonController.Init();
        jumpNowButtonController.Init();
    }

    public void OnAdvanceToNextEraButton()
    {
        if (CachedPlayerData.WorldID + 1 < availableWorldsCount)
        {
            // The world change runs in the callback given to the fader rather than straight away.
            ScreenFader.Instance.FadeInOut(0.3f, 0.3f, Color.white, 0.1f, null, () =>
            {
                Singleton<IdleCoreManager>.Instance.UIWriter.TryGoToNextWorld(normalCostModifier);
            });

            // A normal advance counts as the jump-now offer being skipped.
            Offers.AdvanceJumpNow.Skipped.LogEvent();
            // Logs WorldID + 2; from WorldID 0 the event receives 2.
            GameInfo.AdvanceToNextEra.LogEvent(CachedPlayerData.WorldID + 2);

            SoundManager.Instance.PlayAdvanceToNextEraSound();
        }
        else
        {
            // The name comes from the theme whose WorldID equals the next index.
            PopupManager.Instance.TryDisplayComingSoonPopup(DBs.UIThemeDB.Themes
                                                               .FirstOrDefault(x =>
                                                                                   x.WorldID == CachedPlayerData.WorldID + 1)
                                                               .WorldName);
        }
    }

    public void OnJumpNowToNextEraButton()
    {
        if (CachedPlayerData.WorldID + 1 < availableWorldsCount)
        {
            if (freeJumpNow)
            {
                // Free mode goes through the same success path as a fully watched video, with no
                // ad shown.
                OnVideoWatched(true);
            }
            else
            {
                // OnVideoWatched receives whether the video was watched to the end.
                AdAdapter.Instance.ShowRewardedVideo(OnVideoWatched);
            }
        }
        else
        {
            PopupManager.Instance.TryDisplayComingSoonPopup(DBs.UIThemeDB.Themes
                                                               .FirstOrDefault(x =>
                                                                                   x.WorldID == CachedPlayerData.WorldID + 1)
                                                               .WorldName);
        }
    }

    /// <summary>
    /// Keeps the flag and the button's visuals in step; TurnOffFreeJumpNow undoes both.
    /// </summary>
    public void TurnOnFreeJumpNow()
    {
        freeJumpNow = true;
        jumpNowButtonController.TurnOnFreeMode();
    }

    public void TurnOffFreeJumpNow()
    {
        freeJumpNow = false;
        jumpNowButtonController.TurnOffFreeMode();
    }

    private void OnVideoWatched(bool wasFullyWatched)
    {
        // A video that was not fully watched does nothing: no world change, no logs, no sound.
        if (wasFullyWatched)
        {
            // Chosen before the fade and captured by the lambda: 0 when free, otherwise
            // fastCostmodifier.
            var costModifier = freeJumpNow ? 0 : fastCostmodifier;

            ScreenFader.Instance.FadeInOut(0.3f, 0.3f, Color.white, 0.1f, null, () =>
            {
                Singleton<IdleCoreManager>.Instance.UIWriter.TryGoToNextWorld(costModifier);
            });

            Offers.AdvanceJumpNow.Collected.LogEvent();
            GameInfo.AdvanceToNextEra.LogEvent(CachedPlayerData.WorldID + 2);

            SoundManager.Instance.PlayAdvanceToNextEraSound();
        }
    }

    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
        // The title uses the localized term for the theme's next world name.
        localizeTitle.SetTerm(TermManager.GetWorldTerm(theme.NextWorldName));

        // All three backgrounds share the theme's fortune-wheel outline colour.
        titleBg.color = theme.FortuneWheelButtonsOutline;
        orBg.color = theme.FortuneWheelButtonsOutline;
        advanceTextBg.color = theme.FortuneWheelButtonsOutline;
    }
}
