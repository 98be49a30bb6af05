// Stand-in for UnityEngine.Debug: the log goes to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        /// <summary>
        /// The context object is ignored here; in Unity it only selects that object when the
        /// message is clicked in the editor's console.
        /// </summary>
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }

        private static void Write(string kind, object message)
        {
            Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }
    }
}
