using UnityEngine;

/// <summary>
/// The spinner's state as the other scripts read it. The swipe physics that set these values are
/// not part of these sources.
/// </summary>
public class SpinnerControl : MonoBehaviour {

    public static float angularVelocity;
    public static int spinCounter;
    public static int swipesLeft;
}
