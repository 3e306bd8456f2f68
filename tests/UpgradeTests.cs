/*
 * Tests the upgrade shop: buying the speed, grease and restless upgrades, the prices and levels
 * shown, the arrow and button styling that follows affordability, and the shop panel's slide. Each
 * test sets its coins through Game.Start, presses the scene's buttons and reads saved values,
 * texts and sound counters. RestlessFigures joins the restless statics and texts into one string,
 * so a single equality covers them all before and after a restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpgradeTests
{
    [Fact]
    public void BuyingEachUpgradeTakesItsPriceRaisesItsLevelAndShowsTheNextPrice()
    {
        // 2000 coins pay for one of each upgrade, whose first prices together come to 1000,
        // leaving "1k".
        var scene = Game.Start(coins: 2000);
        scene.UM.PurchaseSpeedButton.onClick.Invoke();
        scene.UM.PurchaseGreaseButton.onClick.Invoke();
        scene.UM.PurchaseRestlessButton.onClick.Invoke();

        Assert.Equal(1000, scene.PPM.LoadCoinsAmount());
        Assert.Equal("1k", scene.TM.CoinsText.text);
        // A fresh game reads level 0 (see the next test), yet one purchase saves level 2 for each
        // upgrade.
        Assert.Equal(new[] { 2, 2, 2 }, new[] { scene.PPM.LoadSpeedLevel(), scene.PPM.LoadGreaseLevel(), scene.PPM.LoadRestlessLevel() });
        Assert.Equal("Level 2", scene.TM.SpeedLevelText.text);
        // After one purchase the next speed price is 1200 and the next grease price 2400, shown
        // shortened.
        Assert.Equal("1.2k", scene.TM.UpgradeSpeedPriceText.text);
        Assert.Equal("2.4k", scene.TM.UpgradeGreasePriceText.text);
        // The purchase sound plays once per purchase.
        Assert.Equal(3, scene.SC.PurchaseUpgradeSound.timesPlayed);
    }

    [Fact]
    public void WithTooFewCoinsNothingIsBought()
    {
        // 199 is one coin short of the first speed price of 200, so coins, level, price text and
        // sound stay unchanged.
        var scene = Game.Start(coins: 199);
        scene.UM.PurchaseSpeedButton.onClick.Invoke();

        Assert.Equal(199, scene.PPM.LoadCoinsAmount());
        Assert.Equal(0, scene.PPM.LoadSpeedLevel());
        Assert.Equal("200", scene.TM.UpgradeSpeedPriceText.text);
        Assert.Equal(0, scene.SC.PurchaseUpgradeSound.timesPlayed);
    }

    [Fact]
    public void TheRestlessUpgradeShowsTheSameFiguresAfterARestart()
    {
        var scene = Game.Start(coins: 5000);
        scene.UM.PurchaseRestlessButton.onClick.Invoke();
        string before = RestlessFigures(scene);
        // After one restless purchase the figures start with level 2, multiplier 3, next
        // multiplier 6 and price 1200.
        Assert.StartsWith("2 3 6 1200 ", before);

        Assert.Equal(before, RestlessFigures(Game.Restart()));
    }

    static string RestlessFigures(Scene scene)
    {
        return string.Join(" ", UpgradeManager.restlessLevel, UpgradeManager.restlessMultiplier, UpgradeManager.nextRestlessMultiplier,
            UpgradeManager.restlessUpgradePrice, scene.TM.RestlessLevelText.text, scene.TM.ActualRestlessText.text,
            scene.TM.UpgradeRestlessText.text, scene.TM.UpgradeRestlessPriceText.text, scene.TM.EarnEachMinuteText.text);
    }

    [Fact]
    public void AnAffordableUpgradesArrowPulsesUntilCoinsDropBelowItsPrice()
    {
        // 200 coins exactly meet the speed price, so its arrow shows at full alpha while the
        // dearer grease arrow stays hidden.
        var scene = Game.Start(coins: 200);
        var arrow = scene.UM.SpeedShopButton.transform.GetChild(0).GetChild(1);
        Assert.Equal(1f, arrow.GetComponent<Image>().color.a);
        Assert.Equal(0f, scene.UM.GreaseShopButton.transform.GetChild(0).GetChild(1).GetComponent<Image>().color.a);
        float scale = arrow.localScale.x;
        FrameLoop.Run(FrameLoop.FrameTime);
        // A changed scale after one frame shows the arrow pulses.
        Assert.NotEqual(scale, arrow.localScale.x);

        scene.UM.PurchaseSpeedButton.onClick.Invoke();
        // The purchase spends the 200 coins; the frames let the styling catch up, so the arrow
        // hides, the purchase button fades to 0.1 alpha and its children 1 and 2 show.
        FrameLoop.Run(2 * FrameLoop.FrameTime);
        var button = scene.UM.PurchaseSpeedButton.transform;
        Assert.Equal(0f, arrow.GetComponent<Image>().color.a);
        Assert.Equal(0.1f, button.GetComponent<Image>().color.a);
        Assert.True(button.GetChild(1).gameObject.activeSelf && button.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void NewCoinsGiveTheAffordableUpgradesTheirAdStyling()
    {
        var scene = Game.Start();
        scene.PPM.SaveCoinsAmount(300);
        // The styling comes from UpdateGameTexts, run after the coins change, and not from the
        // save itself.
        scene.TM.UpdateGameTexts();

        // With 300 coins only the speed upgrade is affordable, so only its child-3 text turns this
        // purple.
        Color purple = new Color32(100, 69, 138, 255);
        Assert.Equal(purple, scene.UM.PurchaseSpeedButton.transform.GetChild(3).GetComponent<Text>().color);
        Assert.NotEqual(purple, scene.UM.PurchaseGreaseButton.transform.GetChild(3).GetComponent<Text>().color);
    }

    [Fact]
    public void TheShopPanelSlidesDownAndBackUpWithTheShopSound()
    {
        var scene = Game.Start();
        var panel = scene.UM.buttonsPannel.transform;
        var open = panel.position;
        scene.CloseShopButton.onClick.Invoke();
        // One second is long enough for the panel to reach the down position; the reverse slide is
        // given the same time.
        FrameLoop.Run(1f);
        Assert.Equal(scene.UM.PanelDownPos.transform.position, panel.position);

        scene.OpenShopButton.onClick.Invoke();
        FrameLoop.Run(1f);
        Assert.Equal(open, panel.position);
        // The open-shop sound plays on both the close and the open click.
        Assert.Equal(2, scene.SC.OpenShopPanelSound.timesPlayed);

        // Opened again while still closing, the panel goes back up and stays.
        scene.CloseShopButton.onClick.Invoke();
        FrameLoop.Run(0.1f);
        scene.OpenShopButton.onClick.Invoke();
        FrameLoop.Run(1f);
        Assert.Equal(open, panel.position);
    }
}
