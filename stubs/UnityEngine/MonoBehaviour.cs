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
            StartCoroutine((IEnumerator)FrameLoop.Send(this, methodName));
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
