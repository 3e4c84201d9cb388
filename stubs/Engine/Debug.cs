// Stand-in for Unity's Debug (engine stub): log lines go to HostLog as "[log] message".
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => HostLog.Write("[log] " + Text(message));

        static string Text(object message) => message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);
    }
}
