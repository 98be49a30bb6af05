/*
 * Runs the whole game with a cloud snapshot dated a minute ahead. A valid snapshot is merged into
 * the locally saved CLOUD_DATA and stays there after another run. A malformed one does not stop a
 * later building purchase from being saved.
 */
using System;
using SimpleJSON;
using Xunit;

namespace Game.Tests
{
    public class SaveRunTests
    {
        [Fact]
        public void ANewerCloudSnapshotIsMergedSavedAndKeptAfterARestart()
        {
            using var run = new GameRun();
            run.PutCloudSnapshot("{\"COMMON_VARIABLES\":{\"ENGINEERS\":\"5\",\"WORLD_ID\":\"1\"}}", DateTime.UtcNow.AddMinutes(1));

            run.Play("wait 1");
            var saved = JSONNode.Parse(run.Pref("CLOUD_DATA"))["COMMON_VARIABLES"];
            Assert.Equal("5", saved["ENGINEERS"].Value);
            Assert.Equal("1", saved["WORLD_ID"].Value);

            // A second Play starts the game again from what was saved; the merged engineers must
            // have survived it.
            run.Play("wait 1");
            saved = JSONNode.Parse(run.Pref("CLOUD_DATA"))["COMMON_VARIABLES"];
            Assert.Equal("5", saved["ENGINEERS"].Value);
        }

        [Fact]
        public void ProgressIsStillSavedAfterAMalformedCloudSnapshot()
        {
            using var run = new GameRun();
            run.Play("wait 1");
            run.PutCloudSnapshot("5", DateTime.UtcNow.AddMinutes(1));

            run.Play("wait 1", "click buyButton", "wait 0.3");
            Assert.Equal("1", JSONNode.Parse(run.Pref("CLOUD_DATA"))["BUILDINGS_PROGRESS_DATA"][0]["LEVEL"].Value);
        }
    }
}
