/*
 * Checks the game's analytics, ECPM and remote-config paths, mostly end to end. A test writes a
 * RemoteConfig.json into a GameRun's data folder that points the game's server addresses at a
 * loopback port, plays the game as a child process, and then reads its output and saved prefs. One
 * test starts a server process from the Server.dll beside the tests, serving a copy of the www
 * folder, so that uploads land as files there. The other test leaves the port with no listener, so
 * every request fails. RVData and VigenereCipher are called directly, and AnalyticsQueueTests
 * drives MicroAnalytics in process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using RV;
using Xunit;

namespace Game.Tests
{
    public class AnalyticsTests
    {
        /// <summary>
        /// Player prefs key holding the events not yet uploaded; the second test counts its entries
        /// by splitting the value at ';'.
        /// </summary>
        private const string Queue = "MICRO_ANALYTICS_EVENTS_PREFS_KEY";

        [Fact]
        public void WithTheServerARunUploadsItsEventsAndDownloadsTheEcpmAndPictures()
        {
            using var run = new GameRun();
            // A sibling of the data folder rather than a folder inside it, so GameRun's dispose
            // leaves it alone; the finally block below deletes it.
            string www = run.DataFolder + "-www";
            int port = FreePort();
            // A send span of "1" lets the queued events go out within the run's six-unit wait.
            Configure(run, port, ("MicroAnalyticsSendTimeSpan", "1"));
            // the picture paths an earlier SetPicsNotification leaves cached (no code calls it)
            File.WriteAllText(Path.Combine(run.DataFolder, "PlayerPrefs.json"),
                "{\"NOTIF_FILE_URL_TO_DOWNLOAD1\":[\"s\",\"type1/android_background.png||type1/android_big_picture.png\"]}");
            // Started after the config and prefs are written and before Play, so the game's first
            // requests find the server listening.
            var server = StartServer(port, www);
            try
            {
                string output = run.Play("wait 6");

                // The start milestone is logged locally and its JSON reaches the upload file the
                // server writes, so both the logging and the sending are checked.
                Assert.Contains("CA.LogEvent: category=Milestones | action=AppStarted", output);
                Assert.Contains("\"category\":\"Milestones\"", File.ReadAllText(Path.Combine(www, "microanalytics")));
                // The value comes from the served ECPM files and is stored as a pref; the picture
                // is saved under the name the game gives to the first cached path.
                Assert.Equal("12", run.Pref("ECPM_REWARDED"));
                Assert.True(File.Exists(Path.Combine(run.DataFolder, "FILEBIG__0.png")));
            }
            finally
            {
                // The server is waited on after Kill, so the folder is deleted only once the
                // process has gone.
                server.Kill();
                server.WaitForExit();
                Directory.Delete(www, true);
            }
        }

        [Fact]
        public void WithoutTheServerTheEventsAreKeptTillTheQueueLimitAndMilestonesLoggedOnce()
        {
            using var run = new GameRun();
            // Nothing is started on this port, so the country, ECPM and upload requests all fail.
            int port = FreePort();
            Configure(run, port, ("MicroAnalyticsSendTimeSpan", "1"));

            string first = run.Play("wait 5");
            Assert.Contains("ECPM: Cannot download json with Country info", first);
            Assert.Contains("MicroAnalytics. OnEventsFailedToUpload", first);
            Assert.Contains("\"action\":\"AppStarted\"", run.Pref(Queue));
            // For example, three ';'-separated entries give queued = 3, and the second run then
            // gets a limit of 2.
            int queued = run.Pref(Queue).Split(';').Length;

            // Configure rewrites RemoteConfig.json whole, so this run has the drop limit but not
            // the short send span of the first run.
            Configure(run, port, ("MicroAnalyticsMaxEventsInQueueBeforeDrop", (queued - 1).ToString()));
            string second = run.Play("wait 3");
            // AppStarted is a milestone, so a second start of the same save logs it no more.
            Assert.DoesNotContain("action=AppStarted", second);
            // The drop event carries the number of events dropped, which is every queued one, e.g.
            // value=3 when 3 were queued over a limit of 2.
            Assert.Contains("action=MicroAnalyticsEventsDropped | value=" + queued, second);
            Assert.DoesNotContain("AppStarted", run.Pref(Queue));
        }

        // A value published in Remote Config reaches the game through the fetch and its cache, which a start
        // with nothing published keeps.
        [Fact]
        public void APublishedValueIsFetchedCachedAndKeptWhenNothingIsPublished()
        {
            using var run = new GameRun();
            // Only this value is published; the server addresses keep whatever the game uses when
            // none are given.
            Publish(run, ("PremiumProductCost_PocketBooster", "25"));
            string[] commands = { "wait 1", "call buttonsHolder/Shop OnButtonClicked", "wait 0.3", "show" };
            Assert.Contains("PocketBooster/buyButton/upgradeCostText: 25", run.Play(commands));
            // The fetched pair is written to RVConfig.dat, which the run below reads once the
            // published file is gone.
            Assert.Contains("\"CONFIG_PAIR_VALUE_KEY\":\"25\"", File.ReadAllText(Path.Combine(run.DataFolder, "RVConfig.dat")));

            File.Delete(Path.Combine(run.DataFolder, "RemoteConfig.json"));
            Assert.Contains("PocketBooster/buyButton/upgradeCostText: 25", run.Play(commands));
        }

        [Fact]
        public void ARemoteValueOverridesItsDefaultOnlyWhenItParses()
        {
            // The first argument is the remote text and the second the default: a remote text that
            // parses wins, and null or "seven" falls back to 5.
            Assert.Equal(7, (int)new RVData("7", "5"));
            Assert.Equal(0.5f, (float)new RVData("0.5", "1"));
            Assert.Equal(5, (int)new RVData(null, "5"));
            Assert.Equal(5, (int)new RVData("seven", "5"));
        }

        [Fact]
        public void TheEcpmDecodesOnlyWithTheSaltAndTheScenesSecret()
        {
            // The value is encoded with "PEPPER" appended, under a key made of a fixed part and a
            // second part.
            string encoded = VigenereCipher.Encode("4.75PEPPER", "3cpm" + "ecpmpass");

            Assert.Equal("4.75", VigenereCipher.Decode(encoded, "3cpm" + "ecpmpass").Replace("PEPPER", string.Empty));
            // With another second part of the key the decoded text, with "PEPPER" removed, no
            // longer matches.
            Assert.NotEqual("4.75", VigenereCipher.Decode(encoded, "3cpm" + "otherpass").Replace("PEPPER", string.Empty));
        }

        // The game's remote config as published: the server addresses at the port, and the given values.
        private static void Configure(GameRun run, int port, params (string, string)[] values)
        {
            string url = "http://127.0.0.1:" + port + "/";
            // The four addresses come first and the given values follow; Publish's ToDictionary
            // throws on a repeated key, so a value must not name one of these four.
            Publish(run, new[] { ("MicroAnalyticsURL", url + "microanalytics"), ("CountryURL", url + "country.json"),
                ("BaseEcpmURL", url + "ecpm"), ("NotificationAssetsURL", url + "notifications") }.Concat(values).ToArray());
        }

        // The values published in Remote Config, which the game fetches at its start.
        internal static void Publish(GameRun run, params (string, string)[] values)
        {
            // Publish can run before the first Play has made the data folder.
            Directory.CreateDirectory(run.DataFolder);
            // Written as one flat JSON object of string names to string values, e.g.
            // {"PremiumProductCost_PocketBooster":"25"}.
            File.WriteAllText(Path.Combine(run.DataFolder, "RemoteConfig.json"), JsonSerializer.Serialize(values.ToDictionary(v => v.Item1, v => v.Item2)));
        }

        private static int FreePort()
        {
            // Binding port 0 makes the system choose an unused loopback port, whose number is read
            // back before the listener is released.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // The server stand-in on the port, serving a copy of its files.
        private static Process StartServer(int port, string www)
        {
            string source = Path.Combine(AppContext.BaseDirectory, "www");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(www, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // Paths are quoted in the argument line so that folders with spaces reach the server
            // whole.
            var server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Server.dll") + "\" " + port + " \"" + www + "\"")
            {
                RedirectStandardOutput = true
            });
            // Blocks until the server's first line, which must start with "Serving", so the game
            // is not started before the server is ready.
            Assert.StartsWith("Serving", server.StandardOutput.ReadLine());
            return server;
        }
    }

    /// <summary>
    /// In the "Game state" collection, whose tests run one at a time because GameData resets shared
    /// statics.
    /// </summary>
    [Collection("Game state")]
    public class AnalyticsQueueTests
    {
        [Fact]
        public void QueuedEventsKeepValuesWithSeparatorsAcrossReloads()
        {
            using var data = new GameData();
            var micro = new UnityEngine.GameObject("MicroAnalytics").AddComponent<CA.MicroAnalytics.MicroAnalytics>();
            // The label holds both '=' and ';', characters the queue's stored text must carry
            // through unchanged.
            micro.LogEvent(new System.Collections.Generic.Dictionary<string, object> { { "label", "a=b;c" } });
            micro.LogEvent(new System.Collections.Generic.Dictionary<string, object> { { "label", "d" } });

            string queue = UnityEngine.PlayerPrefs.GetString("MICRO_ANALYTICS_EVENTS_PREFS_KEY");
            Assert.Contains("\"label\":\"a=b;c\"", queue);
            Assert.Contains("\"label\":\"d\"", queue);
            // Destroyed at once so the component does not stay alive into the next test of the
            // collection.
            UnityEngine.Object.DestroyImmediate(micro.gameObject);
        }
    }
}
