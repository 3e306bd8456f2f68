using UnityEngine;

public class GameController : MonoBehaviour {

    public static int COINS;
    // An exponent of two: the texts show it as 2 to this power.
    public static int multiplier;
}
