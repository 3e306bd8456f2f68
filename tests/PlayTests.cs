using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void WithANetworkAtLaunchThePlayerIsSignedInAndTheProgressSent()
    {
        // The level and the best score are saved before Restart because the launch is what signs
        // in and sends them; at level 5 the test expects only the first achievement unlocked.
        Game.Start().PPM.SaveSpinnerLevel(5);
        PlayerPrefs.SetInt("BestSpinAmount", 70);
        var scene = Game.Restart();
        var platform = PlayGamesPlatform.Instance;
        Assert.True(platform.authenticated);
        Assert.Equal(new[] { GPGSIds.achievement_be_cool_ }, platform.unlockedAchievements);
        Assert.Equal(70, platform.bestScores[GPGSIds.leaderboard_top_spinners]);

        scene.LeaderboardButton.onClick.Invoke();
        scene.AchievementsButton.onClick.Invoke();
        // The shown UIs are recorded in click order, so this also checks which button opens which
        // UI.
        Assert.Equal(new[] { "leaderboard", "achievements" }, platform.shownUIs);
    }

    [Fact]
    public void WithoutANetworkTheButtonsSignInInsteadOfShowing()
    {
        // Offline at launch, no sign-in happens; each button then signs in instead of opening its
        // UI.
        var scene = Game.Start(network: NetworkReachability.NotReachable);
        Assert.False(PlayGamesPlatform.Instance.authenticated);
        scene.AchievementsButton.onClick.Invoke();
        Assert.True(PlayGamesPlatform.Instance.authenticated);
        Assert.Empty(PlayGamesPlatform.Instance.shownUIs);

        // Restart leaves the reachability at NotReachable, so the leaderboard button is also
        // checked offline.
        scene = Game.Restart();
        scene.LeaderboardButton.onClick.Invoke();
        Assert.True(PlayGamesPlatform.Instance.authenticated);
        Assert.Empty(PlayGamesPlatform.Instance.shownUIs);
    }

    [Fact]
    public void SharingClosesTheShopWritesAPngAndStartsASendIntentWithIt()
    {
        var scene = Game.Start();
        scene.ShareButton.onClick.Invoke();
        // 1.5 s is long enough for the shop panel to slide down and the capture to finish before
        // the intent is read.
        FrameLoop.Run(1.5f);
        Assert.Equal(scene.UM.PanelDownPos.transform.position, scene.UM.buttonsPannel.transform.position);

        var intent = (AndroidJavaObject)StartedActivities().Single().args[0];
        Assert.Contains(intent.calls, call => call.method == "setAction" && (string)call.args[0] == "android.content.Intent.ACTION_SEND");
        var uri = (AndroidJavaObject)intent.calls.Single(call => (string)call.args[0] == "android.content.Intent.EXTRA_STREAM").args[1];
        string path = ((string)uri.args[0]).Substring("file://".Length);
        Assert.Equal(Application.persistentDataPath, Path.GetDirectoryName(path));
        // The name is four, two, two and six digits joined by dashes, with a png extension.
        Assert.Matches(@"^\d{4}-\d\d-\d\d-\d{6}\.png$", Path.GetFileName(path));
        // These are the first four bytes of the PNG signature, so a real PNG was written.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(path).Take(4));
    }

    [Fact]
    public void ASecondTapWhileTheCaptureRunsStartsNoSecondCapture()
    {
        var scene = Game.Start();
        scene.ShareButton.onClick.Invoke();
        // The second tap comes 0.5 s in, while the first capture is still running. One started
        // activity and one shop sound show that the tap started nothing.
        FrameLoop.Run(0.5f);
        scene.ShareButton.onClick.Invoke();
        FrameLoop.Run(1.5f);
        Assert.Single(StartedActivities());
        Assert.Equal(1, scene.SC.OpenShopPanelSound.timesPlayed);
    }

    static (string method, object[] args)[] StartedActivities()
    {
        var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        return activity.calls.Where(call => call.method == "startActivity").ToArray();
    }
}
