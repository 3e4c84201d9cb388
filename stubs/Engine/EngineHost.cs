// Stand-in for the Unity player's main loop (engine stub): the host steps frames, sends app pause, schedules plugin work, resets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        // Exceptions thrown by game code during frames (each also printed as "[log] exception: ..."); cleared by Reset.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static readonly List<(double due, Action action)> scheduled = new List<(double, Action)>();
        static double fixedBacklog;

        public static void Step()
        {
            Input.BeginFrame();

            Time.frameCount++;
            Time.unscaledNow += FrameTime;
            Time.frameDelta = FrameTime * Time.timeScale;
            Time.now += Time.frameDelta;
            fixedBacklog += Time.frameDelta;

            RunScheduled();
            World.StartPending();

            while (fixedBacklog >= Time.fixedDeltaTime - 1e-7)
            {
                fixedBacklog -= Time.fixedDeltaTime;
                Time.fixedNow += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    World.Each(0);
                    try { Physics.Simulate(Time.fixedDeltaTime); }
                    catch (Exception e) { World.Report(e); }
                }
                finally { Time.inFixedStep = false; }
            }

            World.Each(1);
            Invokes.Run();
            Coroutines.RunFrame();
            World.Each(2);
            Coroutines.RunEndOfFrame();
            World.FlushDestroys();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) Step();
        }

        // A phone going to the background loses the fingers on its screen, with no Ended phase.
        public static void SendApplicationPause(bool paused)
        {
            if (paused) Input.Reset();
            World.SendPause(paused);
        }

        // Runs at the first frame whose unscaled time has reached now + delay, in order of time, then of scheduling.
        public static void Schedule(float unscaledDelay, Action action)
        {
            double due = Time.unscaledNow + unscaledDelay;
            int at = scheduled.FindIndex(s => s.due > due);
            scheduled.Insert(at < 0 ? scheduled.Count : at, (due, action));
        }

        static void RunScheduled()
        {
            while (scheduled.Count > 0 && scheduled[0].due <= Time.unscaledNow + 1e-9)
            {
                Action a = scheduled[0].action;
                scheduled.RemoveAt(0);
                try { a(); }
                catch (Exception e) { World.Report(e); }
            }
        }

        public static void Reset()
        {
            World.Clear();
            scheduled.Clear();
            fixedBacklog = 0;
            Time.Reset();
            HostLog.Clear();
            Input.Reset();
            Application.ResetForHost();
            Physics.ResetForHost();
            Exceptions.Clear();
        }
    }
}
