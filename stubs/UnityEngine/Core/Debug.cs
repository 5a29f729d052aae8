// Stand-in for UnityEngine: Debug, writing logs to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }

        /// <summary>
        /// Writes the level as a text prefix, while Unity keeps the log type separate from the
        /// message.
        /// </summary>
        private static void Write(string level, object message)
        {
            Console.WriteLine(level + (message == null ? "Null" : message.ToString()));
        }
    }
}
