/*
 * Drives the settings screen through full game runs, whose Play replays a script of waits, clicks,
 * key presses and calls and returns the printed output, and checks the printed hierarchy, the
 * saved prefs and the links opened. Shows cuts that output at each show command so an assertion
 * targets one moment. SettingsRulesTests builds the sound switches, the music and sound players
 * and the debug era button as bare objects, fills their fields by name through Set and reads them
 * through Get, and checks their rules without a run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;
using static Scenes;

namespace Game.Tests
{
    // The settings screen, sound and music, language, links, consent, the back key and the debug console's gate, through the start.
    public class SettingsTests
    {
        /// <summary>
        /// Path prefix of the settings screen in the printed hierarchy; its absence from a show
        /// means the screen is closed.
        /// </summary>
        private const string Screen = "settingsScreenManager/holder/";

        // A new game asks for the EULA first; the settings open from the top panel's button.
        private static readonly string[] Open = { "wait 1", "click agreeButton", "click settingsButton" };

        [Fact]
        public void TheSettingsAreHiddenUntilOpenedAndTheBackKeyClosesThemThenAsksToQuit()
        {
            using var run = new GameRun();
            // Four shows: before opening, opened, after one Escape (screen closed, no popup), and
            // after a second Escape (a quit popup).
            string[] shows = Shows(run.Play("wait 1", "click agreeButton", "show", "click settingsButton", "show",
                "key Escape", "wait 0.2", "show", "key Escape", "wait 0.2", "show"));
            Assert.DoesNotContain(Screen, shows[0]);
            Assert.Contains(Screen + "content/Title: SETTINGS", shows[1]);
            Assert.DoesNotContain(Screen, shows[2]);
            // An empty popup list prints as "popups: " followed directly by the newline.
            Assert.Contains("popups: \n", shows[2]);
            Assert.Matches("popups: [^\n]*[Qq]uit", shows[3]);
        }

        [Fact]
        public void MusicAndSoundsSwitchedOffAreSavedAndStillOffAfterARestart()
        {
            using var run = new GameRun();
            // Each press toggles its setting, and the MUSIC and SFX prefs store 0 for off.
            string output = run.Play(Open.Concat(new[] { "click musicButton", "click sfxButton", "show" }).ToArray());
            Assert.Contains(Screen + "content/musicButton/musicIconOff/State: OFF", output);
            Assert.Contains(Screen + "content/sfxButton/sfxIconOff/State: OFF", output);
            Assert.Equal(("0", "0"), (run.Pref("MUSIC"), run.Pref("SFX")));

            // The second Play starts again from the saved prefs: the switches come up off, and
            // pressing them again stores 1 in both prefs.
            string[] shows = Shows(run.Play("wait 1", "click settingsButton", "show", "click musicButton", "click sfxButton", "show"));
            Assert.Contains("musicIconOff/State: OFF", shows[0]);
            Assert.Contains("sfxIconOff/State: OFF", shows[0]);
            Assert.Contains("musicIconOn/State: ON", shows[1]);
            Assert.Contains("sfxIconOn/State: ON", shows[1]);
            Assert.Equal(("1", "1"), (run.Pref("MUSIC"), run.Pref("SFX")));
        }

        [Fact]
        public void TheLanguageSwitchesBothWaysAndWrapsAroundTheLanguages()
        {
            using var run = new GameRun();
            // Next goes from English to French and next again wraps back to English; previous
            // returns to French, the choice left saved under the I2 Language pref.
            string[] shows = Shows(run.Play(Open.Concat(new[] { "click nextButton", "show", "click nextButton", "show", "click previousButton", "show" }).ToArray()));
            Assert.Contains(Screen + "content/Language/Name: Français", shows[0]);
            // The title is translated as well, so switching reaches the localised texts on the
            // open screen at once.
            Assert.Contains(Screen + "content/Title: PARAMÈTRES", shows[0]);
            Assert.Contains(Screen + "content/Language/Name: English", shows[1]);
            Assert.Contains(Screen + "content/Language/Name: Français", shows[2]);
            Assert.Equal("French", run.Pref("I2 Language"));
        }

        [Fact]
        public void PrivacyAndTermsOpenTheirAddressesAndRestoreIsHiddenOffApple()
        {
            using var run = new GameRun();
            // Each link the game opens prints an OpenURL line; the restore purchases button must
            // not appear anywhere in the output of this run.
            string output = run.Play(Open.Concat(new[] { "show", "click privacyPolicyButton", "click termsOfServiceButton" }).ToArray());
            Assert.Contains("OpenURL: http://127.0.0.1:38080/privacy.html", output);
            Assert.Contains("OpenURL: http://127.0.0.1:38080/terms.html", output);
            Assert.Contains(Screen + "content/privacyPolicyButton/Text", output);
            Assert.DoesNotContain("restorePurchasesButton", output);
        }

        [Fact]
        public void WithdrawingConsentShowsItsPopupQuitsAndAsksForTheEulaAgain()
        {
            using var run = new GameRun();
            // the popup's only way out, quitting, is taken by the back key too
            string output = run.Play(Open.Concat(new[] { "click withdrawConsentButton", "show", "key Escape", "wait 1", "wait 5" }).ToArray());
            Assert.Matches("popups: [^\n]*withdrawConsentPopup", output);
            // Quitting ends the run before "wait 5" is echoed, so the missing echo shows the game
            // quit.
            Assert.DoesNotContain("> wait 5", output);
            // Withdrawal stores 0 under IsGDPRAccepted_KEY, so the next run asks for the EULA
            // again.
            Assert.Equal("0", run.Pref("IsGDPRAccepted_KEY"));

            Assert.Matches("popups: [^\n]*eulaPopup", run.Play("wait 1", "show"));
        }

        [Fact]
        public void TheDebugConsoleStaysRefusedWithoutTheDebugApp()
        {
            using var run = new GameRun();
            // The console is enabled by the published setting, yet without the debug package
            // listed both the console call and the hidden button fail.
            AnalyticsTests.Publish(run, ("EnableDebugConsole", "true"));
            string output = run.Play("wait 2", "click agreeButton", "click settingsButton", "call DebugConsoleManager TryShowConsolePanel",
                "wait 0.2", "show", "click hiddenDebugConsoleButton");
            Assert.Contains(Screen + "content/Title: SETTINGS", output);
            Assert.DoesNotContain("consoleCanvasPrefab", output);
            // A click on an object absent from the scene prints an error rather than stopping the
            // run.
            Assert.Contains("error: no object hiddenDebugConsoleButton", output);
        }

        [Fact]
        public void ATestersDeviceOpensTheDebugConsoleWhoseMenuAddsTheCashTyped()
        {
            using var run = new GameRun();
            AnalyticsTests.Publish(run, ("EnableDebugConsole", "true"));
            // Listing the debug package in InstalledPackages.txt in the run's data folder makes
            // this run a tester's device.
            File.WriteAllText(Path.Combine(run.DataFolder, "InstalledPackages.txt"), "com.examplestudio.idleskies.debug\n");
            const string Canvas = "DebugConsole/consoleCanvasPrefab(Clone)/";
            // Four shows: the panel with its open button, the console on the Gameplay tab, the
            // panel again after the console closes, and no canvas at all after the panel closes.
            string[] shows = Shows(run.Play("wait 1", "click agreeButton", "wait 1", "show", "click openConsoleButton", "click DebugConsoleTab(Clone)",
                "call " + Canvas + "consoleHolder/tabContentsHolder/Gameplay/cashInput/Text set_text 500", "click addCashButton", "show",
                "click closeConsoleButton", "show", "click closePanelButton", "show"));
            Assert.Contains(Canvas + "panelHolder/openConsoleButton", shows[0]);
            Assert.Contains(Canvas + "consoleHolder/tabsManager/tabNameText: Gameplay", shows[1]);
            Assert.DoesNotContain(Canvas + "panelHolder", shows[1]);
            Assert.Contains(Canvas + "panelHolder/openConsoleButton", shows[2]);
            Assert.DoesNotContain(Canvas + "consoleHolder", shows[2]);
            Assert.DoesNotContain(Canvas, shows[3]);
            // 550 is the 500 typed added to the 50 cash this new game starts with.
            Assert.Equal(550, SimpleJSON.JSONNode.Parse(run.Pref("CLOUD_DATA"))["COMMON_VARIABLES"]["CASH"].AsDouble);
        }

        // What each show printed, in order.
        private static string[] Shows(string output)
        {
            // Splitting on the echoed "> show" line and skipping the first piece leaves, for each
            // show, what printed from it up to the next show or the end; carriage returns are
            // dropped first so the split also matches Windows line endings.
            return output.Replace("\r", "").Split("> show\n").Skip(1).ToArray();
        }
    }

    /// <summary>
    /// Shares the Game state collection, so the state GameData sets up is never used by two tests
    /// at once.
    /// </summary>
    [Collection("Game state")]
    public class SettingsRulesTests
    {
        // Each Init shows the saved state, its text and its knob, also when the switch already shows it.
        [Fact]
        public void ASwitchShowsTheSavedStateEachTimeItIsInitialised()
        {
            using var data = new GameData();
            var info = new UIVisualInfo();
            var music = Switch<SettingsMusicButtonController>();
            var sounds = Switch<SettingsSoundsButtonController>();

            DeviceData.Music = false;
            DeviceData.SFX = false;
            // Init runs twice with the state unchanged, the second time on a switch that already
            // shows OFF.
            music.Init(info);
            sounds.Init(info);
            music.Init(info);
            sounds.Init(info);
            Assert.Equal(("OFF", "OFF"), (State(music), State(sounds)));

            DeviceData.Music = true;
            DeviceData.SFX = true;
            music.Init(info);
            sounds.Init(info);
            Assert.Equal(("ON", "ON"), (State(music), State(sounds)));
            // With the state on, each knob image mainBG sits at local x 0.
            Assert.Equal((0f, 0f), (Get<Image>(music, "mainBG").transform.localPosition.x, Get<Image>(sounds, "mainBG").transform.localPosition.x));
            // DestroyImmediate removes the objects at once, since no frame runs here to carry out
            // a deferred Destroy.
            UnityEngine.Object.DestroyImmediate(music.gameObject);
            UnityEngine.Object.DestroyImmediate(sounds.gameObject);
        }

        // The settings reach the music and the sounds' mixer; losing focus silences the sounds (SoundPlayer's minimised flag).
        [Fact]
        public void TheSoundSettingsReachTheMusicAndTheMixerAndLosingFocusSilencesTheSounds()
        {
            using var data = new GameData();
            var musicObject = new GameObject("MusicManager");
            // Both objects stay inactive while their fields are filled, since Unity runs a
            // component's startup code only once its object is active.
            musicObject.SetActive(false);
            var music = musicObject.AddComponent<AudioSource>();
            Set(musicObject.AddComponent<MusicManager>(), "audioSource", music);
            var soundsObject = new GameObject("SoundPlayer");
            soundsObject.SetActive(false);
            var player = soundsObject.AddComponent<SoundPlayer>();
            // AudioMixer has no public constructor, so one is created through its non-public
            // constructor.
            var mixer = (AudioMixer)Activator.CreateInstance(typeof(AudioMixer), true);
            Set(player, "audioMixer", mixer);
            // One sound group of the GenericButton type; the player gives it an AudioSource made
            // from soundGroupPrefab, read back below after a frame.
            Set(player, "soundGroups", new List<SoundPlayer.SoundGroup> { new SoundPlayer.SoundGroup { type = SoundType.GenericButton } });
            var prefab = new GameObject("soundGroup", typeof(AudioSource));
            Set(player, "soundGroupPrefab", prefab.transform);
            musicObject.SetActive(true);
            soundsObject.SetActive(true);
            // One frame lets both players start, so the music is playing and the group holds its
            // AudioSource.
            Player.Frame();
            var group = Get<List<SoundPlayer.SoundGroup>>(player, "soundGroups")[0].audioSource;
            try
            {
                Assert.True(music.isPlaying);
                DeviceData.Music = false;
                Assert.False(music.isPlaying);
                DeviceData.Music = true;
                Assert.True(music.isPlaying);

                DeviceData.SFX = false;
                // Sounds off set the mixer's sfxVolume to -80 dB, sounds on set it back to 0 dB.
                Assert.True(mixer.GetFloat("sfxVolume", out float volume) && volume == -80f);
                DeviceData.SFX = true;
                Assert.True(mixer.GetFloat("sfxVolume", out volume) && volume == 0f);

                // Losing focus drops the group's volume to 0 and regaining it restores 0.5.
                Player.Focus(false);
                Assert.Equal(0f, group.volume);
                Player.Focus(true);
                Assert.Equal(0.5f, group.volume);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(musicObject);
                UnityEngine.Object.DestroyImmediate(soundsObject);
                UnityEngine.Object.DestroyImmediate(prefab);
            }
        }

        // The typed era counts from 1 and is kept within the eras; an empty entry goes to the first.
        [Fact]
        public void TheDebugMenuGoesToTheEraTypedKeptWithinTheEras()
        {
            using var data = new GameData();
            data.StartCore();
            var go = new GameObject("goToWorld");
            var text = go.AddComponent<Text>();
            var button = go.AddComponent<GoToWorldButtonController>();
            Set(button, "worldIDtext", text);
            try
            {
                text.text = "2";
                // Worked cases: "2" gives world ID 1, "99" is clamped to LastWorldID - 1, and ""
                // gives world ID 0.
                button.OnClick();
                Assert.Equal(1, CachedPlayerData.WorldID);
                text.text = "99";
                button.OnClick();
                Assert.Equal(DBs.CommonSettings.LastWorldID - 1, CachedPlayerData.WorldID);
                text.text = "";
                button.OnClick();
                Assert.Equal(0, CachedPlayerData.WorldID);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
            }
        }

        // A switch as the old settings popup holds it: its knob, icons and state text, and the draggable button it listens to.
        private static T Switch<T>() where T : MonoBehaviour
        {
            var go = new GameObject(typeof(T).Name);
            // Inactive while its fields are set, so the switch's startup code finds them filled
            // when it is activated at the end.
            go.SetActive(false);
            var sw = go.AddComponent<T>();
            foreach (var field in new[] { "mainBG", "secondBG", "normalIcon", "mutedIcon" })
                Set(sw, field, Child(go, field, typeof(Image)).GetComponent<Image>());
            Set(sw, "stateText", Child(go, "stateText", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
            Set(sw, "mainBGOffset", 100f);
            // The DraggableButton child is given the knob image mainBG as the object it drags.
            Set(Child(go, "button", typeof(DraggableButton)).GetComponent<DraggableButton>(), "objectToDrag", Get<Image>(sw, "mainBG").gameObject);
            go.SetActive(true);
            return sw;
        }

        private static string State(MonoBehaviour sw)
        {
            // The switch's state text, ON or OFF in these tests.
            return Get<TextMeshProUGUI>(sw, "stateText").text;
        }

        private static GameObject Child(GameObject parent, string name, Type component)
        {
            // SetParent with false keeps the child's local position rather than its world
            // position.
            var child = new GameObject(name, component);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
