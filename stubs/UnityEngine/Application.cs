// Stand-in for UnityEngine.Application, Screen and SystemInfo: a Linux player (not the editor)
// whose data folder is set by the start.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, tvOS = 31
    }

    public static class Application
    {
        private static string s_persistentDataPath;

        public static string persistentDataPath
        {
            get { return s_persistentDataPath ?? (s_persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".idleclicker")); }
            // Unity's persistentDataPath is read-only; this stub lets it be set, and setting it
            // creates the folder.
            set { s_persistentDataPath = value; System.IO.Directory.CreateDirectory(value); }
        }

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string identifier => "com.examplestudio.idleskies";
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            // Unity opens the URL; this stub only prints it.
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            Player.quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 440f;
    }

    public static class SystemInfo
    {
        public static string operatingSystem => Environment.OSVersion.ToString();

        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = PlayerPrefs.GetString("UnityStandIn.DeviceId", "");
                if (id == "")
                {
                    id = Guid.NewGuid().ToString("N");
                    PlayerPrefs.SetString("UnityStandIn.DeviceId", id);
                }
                return id;
            }
        }
    }
}
