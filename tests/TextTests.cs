/*
 * Tests the texts kept by the scene's text manager against chosen game values. Some texts refresh
 * in the frame loop, so those tests run one frame. Others refresh only when an Update or Coins
 * method is called directly. The cases show the shared rules: multipliers appear as 2 to that
 * power, and amounts from 1000 up are shortened to thousands with one decimal, as 1234 to "1.2k",
 * while 999 stays "999".
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class TextTests
{
    [Fact]
    public void TheGameTextsShowTheSpinnerAndTheCoins()
    {
        var scene = Game.Start();
        SpinnerControl.angularVelocity = 3000;
        SpinnerControl.spinCounter = 42;
        SpinnerControl.swipesLeft = 2;
        GameController.multiplier = 3;
        FrameLoop.Run(FrameLoop.FrameTime);
        // An angular velocity of 3000 is expected to read "1500", and multiplier 3 gives 2 cubed,
        // "x8".
        Assert.Equal("1500", scene.TM.SpeedometerText.text);
        Assert.Equal("SPINS: 42", scene.TM.SpinsText.text);
        Assert.Equal("x8", scene.TM.MultiplierText.text);

        // Saving coins does not refresh the texts by itself; UpdateGameTexts must be called before
        // they are read.
        scene.PPM.SaveCoinsAmount(1234);
        scene.TM.UpdateGameTexts();
        Assert.Equal("SWIPES LEFT: 2", scene.TM.SwipesLeftText.text);
        Assert.Equal("1.2k", scene.TM.CoinsText.text);
        Assert.Equal("1.2k", scene.TM.CoinsText_restless.text);
        // CoinsGameTexts refreshes the speed panel's coin text, which is checked below the
        // thousand cut-off.
        scene.PPM.SaveCoinsAmount(999);
        scene.TM.CoinsGameTexts();
        Assert.Equal("999", scene.TM.CoinsText_speed.text);

        scene.TM.ShowUpgradeFillAmountText();
        Assert.Equal("UPGRADE !", scene.TM.UpgradeFillAmountText.text);
        scene.TM.HideUpgradeFillAmountText();
        Assert.Equal("", scene.TM.UpgradeFillAmountText.text);
    }

    [Fact]
    public void NewBestShowsOnlyOnceNoSwipesRemainAndTheSpinsReachTheBest()
    {
        var scene = Game.Start();
        PlayerPrefs.SetInt("BestSpinAmount", 40);
        SpinnerControl.spinCounter = 40;
        SpinnerControl.swipesLeft = 1;
        // With a swipe still left, reaching the best is not enough.
        FrameLoop.Run(FrameLoop.FrameTime);
        Assert.Equal("", scene.TM.NewBestTitleText.text);

        SpinnerControl.swipesLeft = 0;
        SpinnerControl.spinCounter = 39;
        // With no swipes left, 39 is below the best of 40, so nothing shows yet.
        FrameLoop.Run(FrameLoop.FrameTime);
        Assert.Equal("", scene.TM.NewBestTitleText.text);

        SpinnerControl.spinCounter = 40;
        // At 40, equal to the best, the title and the count appear, so reaching the best counts as
        // a new best.
        FrameLoop.Run(FrameLoop.FrameTime);
        Assert.Equal("NEW BEST", scene.TM.NewBestTitleText.text);
        Assert.Equal("40", scene.TM.NewBestText.text);
    }

    [Fact]
    public void GameOverTextsShowTheRoundAndTheBestReachesTheLeaderboard()
    {
        var scene = Game.Start();
        PlayerPrefs.SetInt("BestSpinAmount", 500);
        SpinnerControl.spinCounter = 300;
        GameController.multiplier = 2;
        // Worked case: 300 spins with multiplier 2 gives "x4" and 300 × 4 = 1200 coins, shown as
        // "1.2k".
        scene.TM.UpdateGameoverTexts();

        Assert.Equal("300", scene.TM.SpinsAmountText.text);
        Assert.Equal("BEST: 500", scene.TM.BestSpinsAmountText.text);
        Assert.Equal("300", scene.TM.RewardAmount.text);
        Assert.Equal("x4", scene.TM.MultiplierGameoverText.text);
        Assert.Equal("1.2k", scene.TM.CoinsToCollectText.text);
        // The leaderboard receives the saved best of 500, not this round's 300.
        Assert.Equal(500, PlayGamesPlatform.Instance.bestScores[GPGSIds.leaderboard_top_spinners]);

        SpinnerControl.spinCounter = 1500;
        GameController.multiplier = 0;
        scene.TM.UpdateGameoverTexts();
        // With multiplier 0 the reward is 1500 × 2⁰ = 1500, shown as "1.5k".
        Assert.Equal("1.5k", scene.TM.RewardAmount.text);
    }

    [Fact]
    public void TheLevelTextShowsTheSavedLevelAndUnlocksItsAchievements()
    {
        // Level 12 is saved before the restart so the launch reads it; at that level the first two
        // achievements of the list are unlocked.
        Game.Start().PPM.SaveSpinnerLevel(12);
        var scene = Game.Restart();
        scene.TM.UpdateSpinnerLevelText();

        Assert.Equal("LEVEL: 12", scene.TM.SpinnerLevelText.text);
        Assert.Equal("Fidgets 12/60", scene.TM.FigetsCountText.text);
        Assert.Equal(scene.GPG.achiveList.Take(2), PlayGamesPlatform.Instance.unlockedAchievements);
    }

    [Fact]
    public void TheOfflinePanelShowsTheEarnedCoinsShortenedFromAThousand()
    {
        var scene = Game.Start();
        // Both offline texts shorten 1500; 999 below shows the cut-off starts at 1000.
        scene.TM.UpdateOfflinePanelTexts(1500);
        Assert.Equal("1.5k", scene.TM.CoinsEarnedOfflineText.text);
        Assert.Equal("1.5k", scene.TM.CoinsEarnedOfflineButtonText.text);

        scene.TM.UpdateOfflinePanelTexts(999);
        Assert.Equal("999", scene.TM.CoinsEarnedOfflineButtonText.text);
    }
}
