/*
 * Plays a scripted session: after Build, each FrameLoop.Run advances frames that call the scripts'
 * Start and Update. Between runs, the steps set the shared SpinnerControl and GameController
 * statics, invoke button listeners directly and print labels through Show. The last step reads the
 * calls that the stub Android objects recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

// The start: builds the game's scene and plays one short session on the stand-in engine,
// printing what the screen shows and what the stand-ins recorded after each step.
var scene = Scene.Build();
// Half a second is 30 frames. The first of them sends Start to each enabled, active script,
// because Build only gave them Awake.
FrameLoop.Run(0.5f);
Show("The scene starts; signed in: " + PlayGamesPlatform.Instance.authenticated,
    scene.TM.CoinsText, scene.TM.SpeedLevelText, scene.TM.GreaseLevelText, scene.TM.RestlessLevelText);

// The angular velocity stands for the player's swipes.
SpinnerControl.angularVelocity = 60000;
SpinnerControl.spinCounter = 300;
FrameLoop.Run(0.5f);
Show("The spinner spins", scene.TM.SpeedometerText, scene.TM.SpinsText);
SpinnerControl.angularVelocity = 0;

// This is entry spinnerLevel minus one among the shop's 60 children, so level 2 picks entry 1.
// Child 3 of that entry is its Lock image, which holds a Button.
var nextLock = scene.SSM.transform.GetChild(SpinnerShopManager.spinnerLevel - 1).GetChild(3);
nextLock.GetComponent<Button>().onClick.Invoke();
scene.TM.UpdateSpinnerLevelText();
// The stub's Destroy removes a component from its object, so a lock Button that was destroyed
// reads as null here.
Show("The next spinner's lock is tapped; unlocked: " + (nextLock.GetComponent<Button>() == null),
    scene.TM.SpinnerLevelText, scene.TM.FigetsCountText);

scene.SSM.transform.GetChild(0).GetComponent<Button>().onClick.Invoke();
Show("The first spinner is selected", scene.TM.SpinnerLevelText);

scene.PPM.SaveCoinsAmount(5000);
scene.TM.UpdateGameTexts();
Show("5000 saved coins are given", scene.TM.CoinsText);
scene.UM.PurchaseSpeedButton.onClick.Invoke();
scene.UM.PurchaseGreaseButton.onClick.Invoke();
scene.UM.PurchaseRestlessButton.onClick.Invoke();
FrameLoop.Run(0.1f);
Show("An upgrade of each kind is bought; purchase sounds: " + scene.SC.PurchaseUpgradeSound.timesPlayed,
    scene.TM.CoinsText, scene.TM.SpeedLevelText, scene.TM.UpgradeSpeedPriceText, scene.TM.GreaseLevelText,
    scene.TM.UpgradeGreasePriceText, scene.TM.RestlessLevelText, scene.TM.UpgradeRestlessPriceText, scene.TM.EarnEachMinuteText);

// Two stands for 2 squared, a multiplier of 4.
GameController.multiplier = 2;
scene.TM.UpdateGameoverTexts();
Show("Game over; best score on the leaderboard: " + PlayGamesPlatform.Instance.bestScores.GetValueOrDefault(GPGSIds.leaderboard_top_spinners),
    scene.TM.SpinsAmountText, scene.TM.BestSpinsAmountText, scene.TM.RewardAmount, scene.TM.MultiplierGameoverText, scene.TM.CoinsToCollectText);

scene.ShareButton.onClick.Invoke();
// A second and a half is 90 frames, so coroutines and Invokes started by the share button can
// resume before the intent is read.
FrameLoop.Run(1.5f);
// GetStatic returns the same object for the same field, so this activity holds the calls the share
// code made on it.
var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
var intent = (AndroidJavaObject)activity.calls.Last(call => call.method == "startActivity").args[0];
var file = (AndroidJavaObject)intent.calls.First(call => call.method == "putExtra").args[1];
Console.WriteLine("A screenshot is shared; file written: " + file.args[0]);
foreach (var call in intent.calls)
    Console.WriteLine("  intent " + call.method + "(" + string.Join(", ", call.args) + ")");

// Prints a step, then the main spinner, the level bar and the given labels as the screen shows them.
void Show(string step, params Text[] texts)
{
    Console.WriteLine(step);
    Console.WriteLine("  main spinner: " + scene.SSM.MainSpinnerImage.sprite?.name + ", level " + SpinnerShopManager.spinnerLevel
        + ", level bar " + scene.SSM.LevelFillImage.fillAmount.ToString("0.00"));
    foreach (var text in texts)
        Console.WriteLine("  " + text.gameObject.name + ": " + text.text.Replace("\n", " "));
}
