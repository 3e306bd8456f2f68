// Stand-in for the Unity engine's script base class and its waits (not the engine): Invoke and
// coroutines hand on to the stand-in's frame loop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            FrameLoop.Schedule(this, methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            FrameLoop.Schedule(this, methodName, time, repeatRate);
        }

        public void StartCoroutine(string methodName)
        {
            FrameLoop.StartRoutine((IEnumerator)FrameLoop.Send(this, methodName), this, methodName);
        }

        /// <summary>Stops every coroutine this script started by that name.</summary>
        public void StopCoroutine(string methodName)
        {
            FrameLoop.StopRoutines(this, methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            FrameLoop.StartRoutine(routine);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame { }

    public static class Time
    {
        public static float deltaTime => FrameLoop.FrameTime;
    }
}
