using System;
using System.Diagnostics;
using System.IO;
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
            var error = process.StandardError.ReadToEndAsync();
            foreach (var command in commands)
                process.StandardInput.WriteLine(command);
            process.StandardInput.WriteLine("quit");
            string output = process.StandardOutput.ReadToEnd();
            if (!process.WaitForExit(120000))
                process.Kill(true);
            Assert.Equal(0, process.ExitCode);
            return output + error.Result;
        }

        public void Dispose()
        {
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
        }
    }
}
