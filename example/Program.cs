// The start: Unity's part and no more. It sets the data folder (--data DIR), registers the scenes,
// loads the boot scene and runs the frames at about 30 a second, reading the player's typed commands
// between frames: show, click PATH [WORD], call PATH METHOD [ARGS], key KEY, wait SECONDS, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    private const double FrameSeconds = 1.0 / 30.0;

    /// <summary>
    /// Returns 0 however the loop ends. Closed input also ends it, because the reader then queues a
    /// quit.
    /// </summary>
    private static int Main(string[] args)
    {
        int dataIndex = Array.IndexOf(args, "--data");
        Application.persistentDataPath = dataIndex >= 0 && dataIndex + 1 < args.Length
            ? Path.GetFullPath(args[dataIndex + 1])
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".idleclicker");

        var input = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
                input.Add(line);
            // Queued when standard input closes, so a piped script always ends the run.
            input.Add("quit");
        }) { IsBackground = true }.Start();

        Scenes.Register();
        SceneManager.LoadScene(Scenes.Boot);

        var clock = Stopwatch.StartNew();
        double next = 0, waitUntil = 0;
        while (!Player.quitRequested)
        {
            Player.Frame();
            // At most one command a frame, and none until the last command's wait is over.
            if (clock.Elapsed.TotalSeconds >= waitUntil && input.TryTake(out var command))
            {
                Console.WriteLine("> " + command);
                if (command.Trim() == "quit")
                    break;
                // Commands.Run returns the seconds to hold further input. A return of 0 lets the
                // next command run on the next frame.
                waitUntil = clock.Elapsed.TotalSeconds + Commands.Run(command);
            }
            next += FrameSeconds;
            double sleep = next - clock.Elapsed.TotalSeconds;
            if (sleep > 0)
                Thread.Sleep(TimeSpan.FromSeconds(sleep));
            else
                next = clock.Elapsed.TotalSeconds;
        }
        Player.Focus(false);
        Player.Pause(true);
        Player.Quit();
        Console.WriteLine("quit");
        return 0;
    }
}
