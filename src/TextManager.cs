/*
 * Turns game state into strings on UI Text labels. It reads static values from SpinnerControl,
 * GameController, UpgradeManager and SpinnerShopManager, and saved coins and best spins through
 * PPM. Update redraws the speedometer, spin count, multiplier and new-best labels every frame,
 * while the public methods are called from outside to redraw coin, game-over, shop and offline
 * labels. Numbers of 1000 or more are divided by 1000, shown with at most one decimal and given a
 * "k" suffix. Game-over and spinner-level updates also pass the best score and the level to
 * TestGPGMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour {

    [Header("Managers")]
    public PlayerPrefsManager PPM;

    //GAME TEXTS

    [Header("GAME TEXTS")]
    public Text SpeedometerText;
    public Text CoinsText;
    public Text SpinsText;
    public Text MultiplierText;
    public Text SwipesLeftText;
    public Text UpgradeFillAmountText;
    public Text SpinnerLevelText;
    public Text FigetsCountText;
    public Text NewBestText;
    public Text NewBestTitleText;

    [Header("GAMEOVER TEXTS")]
    public Text SpinsAmountText;
    public Text BestSpinsAmountText;
    public Text RewardAmount;
    public Text MultiplierGameoverText;
    public Text CoinsToCollectText;

    [Header("SHOP PANEL SPEED TEXTS")]
    public Text SpeedLevelText;
    public Text ActualSpeedText;
    public Text UpgradeSpeedText;
    public Text UpgradeSpeedPriceText;
    public Text CoinsText_speed;

    [Header("SHOP PANEL GREASE TEXTS")]
    public Text GreaseLevelText;
    public Text ActualGreaseText;
    public Text UpgradeGreaseText;
    public Text UpgradeGreasePriceText;
    public Text CoinsText_Grease;

    [Header("SHOP PANEL RESTLESS TEXTS")]
    public Text RestlessLevelText;
    public Text ActualRestlessText;
    public Text UpgradeRestlessText;
    public Text UpgradeRestlessPriceText;
    public Text EarnEachMinuteText;
    public Text CoinsText_restless;

    [Header("OFFLINE PANEL TEXTS")]
    public Text CoinsEarnedOfflineText;
    public Text CoinsEarnedOfflineButtonText;

    // Use this for initialization
    void Start () {

        // Fills the coin labels and the swipe counter once, so they show saved values before any
        // event calls the refresh methods.
        CoinsGameTexts();

        SwipesLeftText.text = "SWIPES LEFT: " + SpinnerControl.swipesLeft;

    }
	
	// Update is called once per frame
	void Update () {
        // The label shows half of the spinner's angular velocity, not the raw value.
        SpeedometerText.text = SpinnerControl.angularVelocity/2 + "";
        SpinsText.text = "SPINS: " + SpinnerControl.spinCounter;

        // The new-best labels appear only after the last swipe is used and the current count has
        // reached the saved best. They show the saved best, not the live count, and are blanked in
        // every other frame.
        if(SpinnerControl.swipesLeft <1 && SpinnerControl.spinCounter  >= PPM.LoadBestSpinAmount())
        {
            NewBestText.text = "" + PPM.LoadBestSpinAmount();
            NewBestTitleText.text = "NEW BEST";
        }
        else
        {
            NewBestText.text = "";
            NewBestTitleText.text = "";
        }

        // GameController.multiplier is an exponent: 0 shows "x1", 3 shows "x8".
        MultiplierText.text = "x" + Mathf.Pow(2 ,GameController.multiplier);
    }

    /// <summary>
    /// Redraws the swipe counter and all four coin labels, and has PluginsManager refresh its ad
    /// text.
    /// </summary>
    public void UpdateGameTexts()
    {
        SwipesLeftText.text = "SWIPES LEFT: " + SpinnerControl.swipesLeft;
        CoinsGameTexts();
        PluginsManager.Instance.UpdateAdsText();
    }

    public void CoinsGameTexts()
    {
        // The main coin label and the three shop-panel copies always get the same string. For
        // example, 2300 coins shows as "2.3k", and 1000 shows as "1k" because the "###.#" format
        // drops a zero decimal.
        if (PPM.LoadCoinsAmount() >= 1000)
        {
            // The value is converted to float so that dividing by 1000 keeps the fraction.
            float c = PPM.LoadCoinsAmount();
            CoinsText.text = (c / 1000f).ToString("###.#") + "k";
            CoinsText_speed.text = (c / 1000f).ToString("###.#") + "k";
            CoinsText_Grease.text = (c / 1000f).ToString("###.#") + "k";
            CoinsText_restless.text = (c / 1000f).ToString("###.#") + "k";
        }
        else
        {
            CoinsText.text = "" + PPM.LoadCoinsAmount();
            CoinsText_speed.text = "" + PPM.LoadCoinsAmount();
            CoinsText_Grease.text = "" + PPM.LoadCoinsAmount();
            CoinsText_restless.text = "" + PPM.LoadCoinsAmount();
        }
    }

    public void ShowUpgradeFillAmountText()
    {
        // The label is emptied rather than disabled to hide it, so it stays in the layout.
        UpgradeFillAmountText.text = "UPGRADE !";
    }

    public void HideUpgradeFillAmountText()
    {
        UpgradeFillAmountText.text = "";
    }

    public void UpdateGameoverTexts()
    {
        if (SpinnerControl.spinCounter >= 1000)
        {
            float s = SpinnerControl.spinCounter;
            SpinsAmountText.text = (s / 1000f).ToString("###.#") + "k";
        }
        else
        {
            SpinsAmountText.text = "" + SpinnerControl.spinCounter;
        }

        BestSpinsAmountText.text = "BEST: " + PPM.LoadBestSpinAmount();
        // This copies the already formatted spin text, so it must come after SpinsAmountText is
        // set.
        RewardAmount.text = SpinsAmountText.text;

        MultiplierGameoverText.text = "x" + Mathf.Pow(2, GameController.multiplier);

        // Coins to collect are the spins times 2 to the multiplier power. For example, 300 spins
        // with a multiplier of 2 gives 300 × 4 = 1200, shown as "1.2k".
        if (SpinnerControl.spinCounter * (int)Mathf.Pow(2, GameController.multiplier) >= 1000)
        {
            float cR = SpinnerControl.spinCounter * (int)Mathf.Pow(2, GameController.multiplier);
            CoinsToCollectText.text = (cR / 1000f).ToString("###.#") + "k";
        }
        else
        {
            CoinsToCollectText.text = "" + SpinnerControl.spinCounter * (int)Mathf.Pow(2, GameController.multiplier);
        }

        // Sends the saved best spin amount, not this run's count.
        TestGPGMenu.Instance.SendScore(PPM.LoadBestSpinAmount());
        PluginsManager.Instance.UpdateAdsText();

    }

    public void UpdateSpinnerLevelText()
    {
        SpinnerLevelText.text = "LEVEL: " + SpinnerShopManager.spinnerLevel;
        // Shows the spinner level out of the spinner total, for example "Fidgets 3/10".
        FigetsCountText.text = "Fidgets " + SpinnerShopManager.spinnerLevel.ToString() + "/" + SpinnerShopManager.maxSpinners.ToString();
        //send event unlock to fidget achiv
        TestGPGMenu.Instance.UnlockAchive(SpinnerShopManager.spinnerLevel);
    }

    public void UpdateSpeedUpgradeTexts()
    {
        SpeedLevelText.text = "Level " + UpgradeManager.speedLevel;
        ActualSpeedText.text = "" + UpgradeManager.speedMultiplier;
        // The current and next multipliers are shown side by side so the player can compare them
        // before buying.
        UpgradeSpeedText.text = "" + UpgradeManager.nextSpeedMultiplier;

        if (UpgradeManager.speedUpgradePrice >= 1000)
        {
            float pR = UpgradeManager.speedUpgradePrice;
            UpgradeSpeedPriceText.text = (pR / 1000f).ToString("###.#") + "k";
        }
        else
        {
            UpgradeSpeedPriceText.text = "" + UpgradeManager.speedUpgradePrice;
        }
    }

    public void UpdateGreaseUpgradeTexts()
    {
        GreaseLevelText.text = "Level " + UpgradeManager.greaseLevel;
        ActualGreaseText.text = "" + UpgradeManager.greaseMultiplier;
        UpgradeGreaseText.text = "" + UpgradeManager.nextGreaseMultiplier;

        if (UpgradeManager.greaseUpgradePrice >= 1000)
        {
            float pR = UpgradeManager.greaseUpgradePrice;
            UpgradeGreasePriceText.text = (pR / 1000f).ToString("###.#") + "k";
        }
        else
        {
            UpgradeGreasePriceText.text = "" + UpgradeManager.greaseUpgradePrice;
        }
     
    }

    public void UpdateRestlessUpgradeTexts()
    {
        RestlessLevelText.text = "Level " + UpgradeManager.restlessLevel;
        // The restless multiplier is shown to the player as the number of coins earned per offline
        // minute.
        EarnEachMinuteText.text = "EARN " + UpgradeManager.restlessMultiplier + " COINS WHEN OFFLINE,\nEACH MINUTE!";
        ActualRestlessText.text = "" + UpgradeManager.restlessMultiplier;
        UpgradeRestlessText.text = "" + UpgradeManager.nextRestlessMultiplier;

        if (UpgradeManager.restlessUpgradePrice >= 1000)
        {
            float pR = UpgradeManager.restlessUpgradePrice;
            UpgradeRestlessPriceText.text = (pR / 1000f).ToString("###.#") + "k";
        }
        else
        {
            UpgradeRestlessPriceText.text = "" + UpgradeManager.restlessUpgradePrice;
        }

    }

    /// <summary>
    /// The caller supplies the offline earnings. The panel label and the button both show the same
    /// formatted amount.
    /// </summary>
    public void UpdateOfflinePanelTexts(int coinsEarned)
    {
        if (coinsEarned >= 1000)
        {
            float cE = coinsEarned;
            CoinsEarnedOfflineButtonText.text = (cE / 1000f).ToString("###.#") + "k";
            CoinsEarnedOfflineText.text = (cE / 1000f).ToString("###.#") + "k";
        }
        else
        {
            CoinsEarnedOfflineButtonText.text = "" + coinsEarned;
            CoinsEarnedOfflineText.text = "" + coinsEarned;
        }
    }
    

}
