// Stand-in for the Unity engine's built-in components (not the engine): sprites are blank
// placeholders, animators only switch on and off, and audio sources count their plays.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public int timesPlayed;

        public void Play()
        {
            timesPlayed++;
        }
    }
}
