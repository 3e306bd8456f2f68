/*
 * Tests the spinner shop: the level bar that spinning fills, level-ups, lock overlays, unlocking
 * and selection, and the saved values that return after Game.Restart. Entries are found with
 * Game.Entry. Their child 2 holds the spinner image, child 3 the lock overlay and child 4 the NEW
 * label. Game.FillTheBar leaves the bar full, with a fill of 1, which the lock tests start from.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpinnerShopTests
{
    [Fact]
    public void SpinningFillsTheBarByTheLevelsRateAndRaisesTheLevelOnceWhileTheButtonBlinks()
    {
        Game.Start().PPM.SaveSpinnerLevel(2);
        var scene = Game.Restart();
        SpinnerControl.angularVelocity = 6000;
        FrameLoop.Run(10 * FrameLoop.FrameTime);
        // The expected 0.03 comes from the level-2 fill rate over ten frames; it is compared to
        // four decimals to absorb float rounding.
        Assert.Equal(0.03f, scene.SSM.LevelFillImage.fillAmount, 4);

        // A huge velocity fills the bar on each of the 40 frames, yet the level must rise only
        // once, from 2 to 3.
        SpinnerControl.angularVelocity = 1000000;
        var shown = new HashSet<bool>();
        for (int frame = 0; frame < 40; frame++)
        {
            FrameLoop.Run(FrameLoop.FrameTime);
            shown.Add(scene.SSM.SpinnerButtonImage.activeSelf);
        }
        Assert.Equal(3, SpinnerShopManager.spinnerLevel);
        // Two distinct values mean the button image was both shown and hidden during the frames,
        // that is, it blinked.
        Assert.Equal(2, shown.Count);
    }

    [Fact]
    public void TheFillSavedAfterTheFirstSecondComesBackAtARestart()
    {
        var scene = Game.Start();
        SpinnerControl.angularVelocity = 6000;
        // Half a second of spinning then half a second at rest, so the fill is read after the
        // first second has passed.
        FrameLoop.Run(0.5f);
        SpinnerControl.angularVelocity = 0;
        FrameLoop.Run(0.5f);
        float fill = scene.SSM.LevelFillImage.fillAmount;

        scene = Game.Restart();
        // Requiring a fill above zero keeps the restart comparison from passing trivially at zero.
        Assert.True(fill > 0);
        Assert.Equal(fill, scene.SSM.LevelFillImage.fillAmount);
    }

    [Fact]
    public void TappingTheNextLockUnlocksThatSpinner()
    {
        var scene = Game.Start();
        Game.FillTheBar();
        // Entry 1 is the next spinner after the starting one, so its lock can be tapped once the
        // bar is full.
        var lockOverlay = Game.Entry(scene, 1).GetChild(3);
        lockOverlay.GetComponent<Button>().onClick.Invoke();

        // After unlocking, the overlay loses its Button and its first child is hidden. The bar
        // resets to 0 and the level and unlock are saved.
        Assert.Null(lockOverlay.GetComponent<Button>());
        Assert.False(lockOverlay.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, scene.SSM.LevelFillImage.fillAmount);
        Assert.Equal(2, scene.PPM.LoadSpinnerLevel());
        Assert.Equal(1, scene.PPM.LoadSpinnerUnlocked(1));
    }

    [Fact]
    public void TappingTheLockOfASpinnerFurtherAheadChangesNothing()
    {
        var scene = Game.Start();
        Game.FillTheBar();
        // Entry 5 is more than one spinner ahead, so the tap is ignored and the full bar is kept.
        var lockOverlay = Game.Entry(scene, 5).GetChild(3);
        lockOverlay.GetComponent<Button>().onClick.Invoke();

        Assert.NotNull(lockOverlay.GetComponent<Button>());
        Assert.Equal(1, scene.SSM.LevelFillImage.fillAmount);
        Assert.Equal(0, scene.PPM.LoadSpinnerUnlocked(5));
    }

    [Fact]
    public void UnlockingInTheShopMarksTheSpinnerNew()
    {
        var scene = Game.Start();
        Game.FillTheBar();
        // Calls the unlock directly instead of through the lock tap, then checks the NEW label and
        // its animator.
        scene.SSM.UnlockSpinnerinShop(1);

        var entry = Game.Entry(scene, 1);
        Assert.False(entry.GetChild(3).gameObject.activeSelf);
        Assert.Equal("NEW", entry.GetChild(4).GetComponent<Text>().text);
        Assert.True(entry.GetChild(4).GetComponent<Animator>().enabled);
        Assert.Equal(1, scene.PPM.LoadSpinnerUnlocked(1));
    }

    [Fact]
    public void TheSelectedSpinnerShowsAndComesBackAtARestart()
    {
        var scene = Game.Start();
        Game.FillTheBar();
        // Unlock spinner 1, select 0, then select 1, so the final selection really changes the
        // main sprite.
        Game.Entry(scene, 1).GetChild(3).GetComponent<Button>().onClick.Invoke();
        Game.Entry(scene, 0).GetComponent<Button>().onClick.Invoke();
        Game.Entry(scene, 1).GetComponent<Button>().onClick.Invoke();
        Assert.Same(Game.Entry(scene, 1).GetChild(2).GetComponent<Image>().sprite, scene.SSM.MainSpinnerImage.sprite);
        Assert.Equal(1, scene.PPM.LoadSelectedSpinner());

        scene = Game.Restart();
        Assert.Same(Game.Entry(scene, 1).GetChild(2).GetComponent<Image>().sprite, scene.SSM.MainSpinnerImage.sprite);
        // Lock states also come back from the saves: spinner 1 stays unlocked and spinner 2 stays
        // locked.
        Assert.False(Game.Entry(scene, 1).GetChild(3).gameObject.activeSelf);
        Assert.True(Game.Entry(scene, 2).GetChild(3).gameObject.activeSelf);
    }
}
