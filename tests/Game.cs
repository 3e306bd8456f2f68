using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as on a new phone, or restarts it with what it saved.</summary>
static class Game
{
    public static Scene Start(int coins = 0, NetworkReachability network = NetworkReachability.ReachableViaLocalAreaNetwork)
    {
        PlayerPrefs.DeleteAll();
        SpinnerControl.angularVelocity = 0;
        SpinnerControl.spinCounter = 0;
        SpinnerControl.swipesLeft = 0;
        GameController.multiplier = 0;
        Application.internetReachability = network;
        FrameLoop.Reset();
        var scene = Scene.Build();
        scene.PPM.SaveCoinsAmount(coins);
        FrameLoop.Run(0.2f);
        return scene;
    }

    public static Scene Restart()
    {
        FrameLoop.Reset();
        var scene = Scene.Build();
        FrameLoop.Run(0.2f);
        return scene;
    }

    /// <summary>Spins the level bar full in one frame, so the level rises, then stops the spinner.</summary>
    public static void FillTheBar()
    {
        SpinnerControl.angularVelocity = 1000000 * SpinnerShopManager.spinnerLevel;
        FrameLoop.Run(FrameLoop.FrameTime);
        SpinnerControl.angularVelocity = 0;
    }

    public static Transform Entry(Scene scene, int spinner)
    {
        return scene.SSM.transform.GetChild(spinner);
    }
}
