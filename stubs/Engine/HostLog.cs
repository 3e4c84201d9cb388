// Stand-in for the phone's screen and speaker: every line a person would see or hear goes through Write.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class HostLog
    {
        public static readonly List<string> Lines = new List<string>();
        public static bool Echo = true;

        public static void Write(string line)
        {
            lock (Lines) Lines.Add(line);
            if (Echo) Console.Out.WriteLine(line);
        }

        internal static void Clear()
        {
            lock (Lines) Lines.Clear();
        }
    }
}
