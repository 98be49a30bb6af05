using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    // Runs the start (example/) as a child process on a data folder, feeding it the player's commands.
    public sealed class GameRun : IDisposable
    {
        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        public string Play(params string[] commands)
        {
            var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" --data \"" + DataFolder + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = AppContext.BaseDirectory
            };
            using var process = Process.Start(info);
            // Stderr is read in the background so a full error pipe cannot stall the child while
            // stdout is read to its end.
            var error = process.StandardError.ReadToEndAsync();
            foreach (var command in commands)
                process.StandardInput.WriteLine(command);
            // Without "quit" the child would keep reading stdin, and ReadToEnd would never return.
            process.StandardInput.WriteLine("quit");
            string output = process.StandardOutput.ReadToEnd();
            // After two minutes the whole process tree is killed, and the exit-code check then
            // fails the test.
            if (!process.WaitForExit(120000))
                process.Kill(true);
            Assert.Equal(0, process.ExitCode);
            return output + error.Result;
        }

        // A saved value of the last run, from the player prefs file in the data folder.
        public string Pref(string key)
        {
            using var prefs = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataFolder, "PlayerPrefs.json")));
            // Each pref is stored as an array whose value sits at index 1; the type tag is at 0,
            // as in ["i", "1"]. A missing key gives null.
            return prefs.RootElement.TryGetProperty(key, out var value) ? value[1].GetString() : null;
        }

        // A snapshot in the platform's cloud save, as another device would leave it.
        public void PutCloudSnapshot(string data, DateTime savedAt)
        {
            Directory.CreateDirectory(DataFolder);
            // savedAt decides whether this snapshot is newer than the local save.
            File.WriteAllText(Path.Combine(DataFolder, "CloudSave.json"), JsonSerializer.Serialize(new { savedAt, data }));
        }

        public void Dispose()
        {
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
        }
    }
}
