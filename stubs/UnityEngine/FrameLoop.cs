// The stand-in engine's own frame loop (the Unity engine is not rebuilt): it runs frames at 60 a
// second and gives the scripts Awake, Start, Update, Invoke and coroutines in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class FrameLoop
    {
        public const float FrameTime = 1f / 60f;
        const double Epsilon = 1e-6;

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeatRate;
        }

        class Routine
        {
            public IEnumerator body;
            public double resumeAt;
            public MonoBehaviour owner;
            public string method;
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Routine> routines = new List<Routine>();
        static double time;

        /// <summary>Runs as many frames as fit in the given time.</summary>
        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
                Frame();
        }

        /// <summary>Drops every object, timer and coroutine, for the next test or a restart.</summary>
        public static void Reset()
        {
            behaviours.Clear();
            started.Clear();
            timers.Clear();
            routines.Clear();
            AndroidJavaObject.statics.Clear();
            time = 0;
        }

        static void Frame()
        {
            time += FrameTime;

            var active = behaviours.Where(b => b.enabled && b.gameObject.activeSelf).ToList();
            foreach (var behaviour in active)
                if (started.Add(behaviour))
                    Send(behaviour, "Start");
            foreach (var behaviour in active)
                Send(behaviour, "Update");

            Timer timer;
            while ((timer = timers.Where(t => t.due <= time + Epsilon).OrderBy(t => t.due).FirstOrDefault()) != null)
            {
                if (timer.repeatRate > 0)
                    timer.due += timer.repeatRate;
                else
                    timers.Remove(timer);
                Send(timer.owner, timer.method);
            }

            foreach (var routine in routines.Where(r => r.resumeAt <= time + Epsilon).ToList())
                if (routines.Contains(routine))
                    Step(routine);
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            Send(behaviour, "Awake");
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay, float repeatRate)
        {
            timers.Add(new Timer { owner = owner, method = method, due = time + delay, repeatRate = repeatRate });
        }

        /// <summary>As in the engine, a coroutine runs at once up to its first yield.</summary>
        internal static void StartRoutine(IEnumerator body, MonoBehaviour owner = null, string method = null)
        {
            var routine = new Routine { body = body, owner = owner, method = method };
            routines.Add(routine);
            Step(routine);
        }

        internal static void StopRoutines(MonoBehaviour owner, string method)
        {
            routines.RemoveAll(r => r.owner == owner && r.method == method);
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            // WaitForSeconds resumes once that much frame time has passed; anything else, next frame.
            var wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = time + (wait != null ? wait.seconds : FrameTime / 2);
        }

        /// <summary>Calls a script's method by name, as the engine sends its messages.</summary>
        internal static object Send(MonoBehaviour target, string method)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
