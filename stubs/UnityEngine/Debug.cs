// Stands in for part of Unity's engine: Debug logging, written to stderr one line per call ("E: " prefix for errors).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static void Write(string prefix, object message)
        {
            Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("", message); }
        public static void LogError(object message) { Write("E: ", message); }
        public static void LogException(Exception exception) { Write("E: ", exception); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
    }
}
