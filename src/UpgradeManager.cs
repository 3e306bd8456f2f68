/*
 * Runs the shop for three upgrades, speed, grease and restless, and slides the shop's button panel
 * up and down. Start loads each saved level, treating a stored zero as level one, and derives
 * multiplier, next multiplier and price into static fields. A purchase spends coins through PPM,
 * raises the level, saves it and recomputes those figures. While coins cover a price, a coroutine
 * pulses that upgrade's arrow, polling the coin total on each step and restoring the dimmed look
 * once the price is out of reach. Panel moves are coroutines started and stopped by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour {

	/// <summary>
	/// Set by the panel coroutines: OPENING or CLOSING while moving, OPENED or CLOSED once the
	/// panel is snapped to its target.
	/// </summary>
	private enum PanelState {OPENED, OPENING, CLOSED, CLOSING};
	private PanelState panelState;
	/// <summary>
	/// SmoothDamp carries velocity between calls through these fields; each direction has its own,
	/// so starting one move never picks up the velocity left by the opposite move.
	/// </summary>
	Vector3 panelMoveRefVelocity;
	Vector3 panelCloseRefVelocity;
	public GameObject buttonsPannel;
	/// <summary>
	/// Only its world position is read, as the target MoveDownPanel slides the panel to.
	/// </summary>
	public GameObject PanelDownPos;
	/// <summary>
	/// Passed to SmoothDamp as the rough time to reach the target; smaller values move the panel
	/// faster.
	/// </summary>
	public float smoothingTime;
	/// <summary>
	/// Captured at the end of Start as the open target; before that it is Vector3.zero, so
	/// MoveUpPanel started before Start would slide the panel toward the origin.
	/// </summary>
	private Vector3 initialPosition;

	[Header("Managers")]
	public PlayerPrefsManager PPM;
	public TextManager TM;
	public SoundController SC;

	[Header("Spinner Speeder Variables")]
	public Button PurchaseSpeedButton;
	public Button SpeedShopButton;
	/// <summary>
	/// These are static, so every instance shares one set of values and the last Start to run
	/// writes them; the purchase handlers and the arrow coroutines read them back.
	/// </summary>
	public static int speedLevel;
	public static int speedMultiplier;
	public static int nextSpeedMultiplier;
	public static int speedUpgradePrice;

	[Header("Grease Variables")]
	public Button PurchaseGreaseButton;
	public Button GreaseShopButton;
	public static int greaseLevel;
	public static int greaseMultiplier;
	public static int nextGreaseMultiplier;
	public static int greaseUpgradePrice;

	[Header("Restless Variables")]
	public Button PurchaseRestlessButton;
	public Button RestlessShopButton;
	public static int restlessLevel;
	public static int restlessMultiplier;
	public static int nextRestlessMultiplier;
	public static int restlessUpgradePrice;

	[Header("Other Variables")]
	public Button SettingShopButton;
	public Button SpinnerShopButton;
	private Color32 RED;
	private Color32 GREY;
	private Color32 SettingShop_COLOR;
	private Color32 SpinnerShop_COLOR;
	private Color32 RestlessShop_COLOR;
	private Color32 GreaseShop_COLOR;
	private Color32 SpeedShop_COLOR;
	/// <summary>
	/// Phase of each arrow's pulse, reset to zero whenever that arrow's coroutine starts.
	/// </summary>
	private float angleSpeed;
	private float angleGrease;
	private float angleRestless;


	[Header("Arrows Initial Positions")]
	public GameObject speedArrowInitialPos;
	public GameObject greaseArrowInitialPos;
	public GameObject restlessArrowInitialPos;


	// Use this for initialization
	void Start () {
		
		RED = new Color32(41, 127, 184, 255);
		GREY = new Color32(41, 127, 184, 255);

		// ======================= UPGRADE SPEED =====================

		PurchaseSpeedButton.onClick.AddListener (TryUpgradeSpeed);

		// A stored level of zero is read as level one, so the first price is never zero. Speed
		// uses triangular numbers: level 1 gives multiplier 1, next 3, price 1*1*200 = 200; level
		// 3 gives 6, next 10, price 6*3*200 = 3600. The int price passes int.MaxValue from level
		// 278.
		speedLevel = PPM.LoadSpeedLevel() != 0 ? PPM.LoadSpeedLevel() : 1;
		speedMultiplier = (speedLevel * (speedLevel + 1)) / 2;
		nextSpeedMultiplier = ((speedLevel + 1) * (speedLevel + 2)) / 2;
		speedUpgradePrice = speedMultiplier * speedLevel * 200;

		TM.UpdateSpeedUpgradeTexts ();
			
		// The arrow is the second child of the shop button's first child; it is hidden by alpha
		// rather than deactivated, so AnimateSpeedArrow can show it again just by setting alpha to
		// 1.
		var speedArrow = SpeedShopButton.transform.GetChild(0).transform.GetChild(1).gameObject;
		var speedArrowColor = speedArrow.GetComponent<Image>().color;
		speedArrowColor.a = 0f;
		speedArrow.GetComponent<Image>().color = speedArrowColor;

		// ========================== UPGRADE GREASE ==========================

		PurchaseGreaseButton.onClick.AddListener (TryUpgradeGrease);	

		// Grease grows more slowly: multiplier 3n and price 3n*n*200, so level 2 gives multiplier
		// 6, next 9, price 2400, and the int price passes int.MaxValue only from level 1892.
		greaseLevel = PPM.LoadGreaseLevel () != 0 ? PPM.LoadGreaseLevel() : 1;
		greaseMultiplier = greaseLevel * 3;
		nextGreaseMultiplier = (greaseLevel + 1) * 3;
		greaseUpgradePrice = greaseMultiplier * greaseLevel * 200;

		TM.UpdateGreaseUpgradeTexts ();

		var greaseArrow = GreaseShopButton.transform.GetChild(0).transform.GetChild(1).gameObject;
		var greaseArrowColor = greaseArrow.GetComponent<Image>().color;
		greaseArrowColor.a = 0f;
		greaseArrow.GetComponent<Image>().color = greaseArrowColor;

		// ===================== UPGRADE RESTLESS ========================

		PurchaseRestlessButton.onClick.AddListener (TryUpgradeRestless);

		// Same triangular formula as speed, so at equal levels the two upgrades cost the same.
		restlessLevel = PPM.LoadRestlessLevel () != 0 ? PPM.LoadRestlessLevel() : 1;
		restlessMultiplier = (restlessLevel * (restlessLevel + 1)) / 2;
		nextRestlessMultiplier = ((restlessLevel + 1) * (restlessLevel + 2)) / 2;
		restlessUpgradePrice = ((restlessMultiplier) * (restlessLevel) * 200);

		TM.UpdateRestlessUpgradeTexts ();

		var restlessArrow = RestlessShopButton.transform.GetChild(0).transform.GetChild(1).gameObject;
		var restlessArrowColor = restlessArrow.GetComponent<Image>().color;
		restlessArrowColor.a = 0f;
		restlessArrow.GetComponent<Image>().color = restlessArrowColor;

		// ====================== END UPGRADES ===========================

		CheckIfUpgradeAvailable ();

		initialPosition = buttonsPannel.transform.position;
	}

	public void ChageBtnsToGrey()
	{
		// Stopping the opposite move first keeps two coroutines from pulling the panel toward
		// different targets. Both are started by string name, which is what lets StopCoroutine
		// with a string stop them.
		StopCoroutine("MoveUpPanel");
		StartCoroutine("MoveDownPanel");
	}

	public void ChageBtnsToColors()
	{
		StopCoroutine("MoveDownPanel");
		StartCoroutine("MoveUpPanel");
	}

	/// <summary>
	/// A pulse starts only for prices already covered; coins that rise later start nothing until
	/// this method is called again.
	/// </summary>
	public void CheckIfUpgradeAvailable()
	{
		// For Speed Upgrade Arrow
		if(PPM.LoadCoinsAmount() >= speedUpgradePrice)
		{
			StartCoroutine("AnimateSpeedArrow");
		}

		// for Grease Upgrade Arrow
		if(PPM.LoadCoinsAmount() >= greaseUpgradePrice)
		{
			StartCoroutine("AnimateGreaseArrow");
		}

		// for Restless Upgrade Arrow
		if(PPM.LoadCoinsAmount() >= restlessUpgradePrice)
		{
			StartCoroutine("AnimateRestlessArrow");
		}
	}

	/// <summary>
	/// For each upgrade whose price is covered, applies the purple label colours and shows children
	/// 1 and 2, the same look each arrow coroutine restores when its loop ends.
	/// </summary>
	public void UpdateButtonsOnAd()
	{
		// --------- For Speed Upgrade Ad ------------------

		if(PPM.LoadCoinsAmount() >= speedUpgradePrice)
		{
			PurchaseSpeedButton.transform.GetChild(3).GetComponent<Text>().color = new Color32(100, 69, 138, 255);
			PurchaseSpeedButton.transform.GetChild(2).GetComponent<Image>().color = new Color32(100, 69, 138, 255);
			PurchaseSpeedButton.transform.GetChild(4).GetComponent<Text>().color = new Color32(100, 69, 138, 255);

			PurchaseSpeedButton.transform.GetChild(1).gameObject.SetActive(true);
			PurchaseSpeedButton.transform.GetChild(2).gameObject.SetActive(true);
		}

		// --------- For Grease Upgrade Ad ------------------
		if(PPM.LoadCoinsAmount() >= greaseUpgradePrice)
		{
			PurchaseGreaseButton.transform.GetChild(3).GetComponent<Text>().color = new Color32(100, 69, 138, 255);
			PurchaseGreaseButton.transform.GetChild(2).GetComponent<Image>().color = new Color32(100, 69, 138, 255);
			PurchaseGreaseButton.transform.GetChild(4).GetComponent<Text>().color = new Color32(100, 69, 138, 255);

			PurchaseGreaseButton.transform.GetChild(1).gameObject.SetActive(true);
			PurchaseGreaseButton.transform.GetChild(2).gameObject.SetActive(true);
		}

		// -------------- For Restless Upgrade Ad --------------

		if(PPM.LoadCoinsAmount() >= restlessUpgradePrice)
		{
			PurchaseRestlessButton.transform.GetChild(3).GetComponent<Text>().color = new Color32(100, 69, 138, 255);
			PurchaseRestlessButton.transform.GetChild(2).GetComponent<Image>().color = new Color32(100, 69, 138, 255);
			PurchaseRestlessButton.transform.GetChild(4).GetComponent<Text>().color = new Color32(100, 69, 138, 255);

			PurchaseRestlessButton.transform.GetChild(1).gameObject.SetActive(true);
			PurchaseRestlessButton.transform.GetChild(2).gameObject.SetActive(true);
		}
	}

	// ------------Animating the Upgrade Arrow Button----------------

	IEnumerator AnimateSpeedArrow()
	{

		// Bright look while affordable: white background and label, dark purple on children 2 and
		// 4, and children 1 and 2 hidden.
		PurchaseSpeedButton.transform.GetComponent<Image>().color = Color.white;
		PurchaseSpeedButton.transform.GetChild(2).GetComponent<Image>().color = new Color32(52, 5, 82, 255);
		PurchaseSpeedButton.transform.GetChild(3).GetComponent<Text>().color = Color.white;
		PurchaseSpeedButton.transform.GetChild(4).GetComponent<Text>().color = new Color32(52, 5, 82, 255);

		PurchaseSpeedButton.transform.GetChild(1).gameObject.SetActive(false);
		PurchaseSpeedButton.transform.GetChild(2).gameObject.SetActive(false);

		var speedArrow = SpeedShopButton.transform.GetChild(0).transform.GetChild(1).gameObject;
		var speedArrowColor = speedArrow.GetComponent<Image>().color;
		speedArrowColor.a = 1f;
		speedArrow.GetComponent<Image>().color = speedArrowColor;

		// Each step adds 2.5² × deltaTime = 6.25 × deltaTime to the angle, so one sine period
		// takes about 2π / 6.25 ≈ 1.0 s, and every scale axis swings up to 2.5 either side of the
		// base scale.
		float dist = 2.5f;
		angleSpeed = 0;

		// Coins are re-read on every step, so the loop ends as soon as spending drops them below
		// the price or a purchase raises the price above them.
		while(PPM.LoadCoinsAmount() >= speedUpgradePrice)
		{
			angleSpeed += dist * dist * Time.deltaTime;
			speedArrow.transform.localScale = speedArrowInitialPos.transform.localScale + new Vector3( dist * Mathf.Sin(angleSpeed), dist * Mathf.Sin(angleSpeed), dist * Mathf.Sin(angleSpeed));
			// A 0.001 s wait is shorter than a frame, so the loop advances about once per frame.
			yield return new WaitForSeconds(0.001f);
		}
		// Once the price is out of reach, the arrow is hidden, the button background keeps its
		// colour at alpha 0.1, the labels turn purple and children 1 and 2 come back.
		speedArrowColor.a = 0f;
		speedArrow.GetComponent<Image>().color = speedArrowColor;

		speedArrowColor = PurchaseSpeedButton.transform.GetComponent<Image>().color;
		speedArrowColor.a = 0.1f;
		PurchaseSpeedButton.transform.GetComponent<Image>().color = speedArrowColor;

		// --------- For Speed Upgrade Ad ------------------

		PurchaseSpeedButton.transform.GetChild(3).GetComponent<Text>().color = new Color32(100, 69, 138, 255);
		PurchaseSpeedButton.transform.GetChild(2).GetComponent<Image>().color = new Color32(100, 69, 138, 255);
		PurchaseSpeedButton.transform.GetChild(4).GetComponent<Text>().color = new Color32(100, 69, 138, 255);

		PurchaseSpeedButton.transform.GetChild(1).gameObject.SetActive(true);
		PurchaseSpeedButton.transform.GetChild(2).gameObject.SetActive(true);

		yield return null;
	}

	IEnumerator AnimateGreaseArrow()
	{
		// Same sequence as AnimateSpeedArrow, applied to the grease button, arrow and price.
		PurchaseGreaseButton.transform.GetChild(3).GetComponent<Text>().color = Color.white;
		PurchaseGreaseButton.transform.GetChild(2).GetComponent<Image>().color = new Color32(52, 5, 82, 255);
		PurchaseGreaseButton.transform.GetChild(4).GetComponent<Text>().color = new Color32(52, 5, 82, 255);

		PurchaseGreaseButton.transform.GetComponent<Image>().color = Color.white;
	
		PurchaseGreaseButton.transform.GetChild(1).gameObject.SetActive(false);
		PurchaseGreaseButton.transform.GetChild(2).gameObject.SetActive(false);

		var greaseArrow = GreaseShopButton.transform.GetChild(0).transform.GetChild(1).gameObject;
		var greaseArrowColor = greaseArrow.GetComponent<Image>().color;
		greaseArrowColor.a = 1f;
		greaseArrow.GetComponent<Image>().color = greaseArrowColor;
		float dist = 2.5f;
		angleGrease = 0;

		while(PPM.LoadCoinsAmount() >= greaseUpgradePrice)
		{			
			angleGrease += dist * dist * Time.deltaTime;
			greaseArrow.transform.localScale = greaseArrowInitialPos.transform.localScale + new Vector3( dist * Mathf.Sin(angleGrease), dist * Mathf.Sin(angleGrease), dist * Mathf.Sin(angleGrease));
			yield return new WaitForSeconds(0.001f);
		}
		yield return null;
		greaseArrowColor.a = 0f;
		greaseArrow.GetComponent<Image>().color = greaseArrowColor;

		greaseArrowColor = PurchaseGreaseButton.GetComponent<Image>().color;
		greaseArrowColor.a = 0.1f;
		PurchaseGreaseButton.GetComponent<Image>().color = greaseArrowColor;

		// --------- For Grease Upgrade Ad ------------------

		PurchaseGreaseButton.transform.GetChild(3).GetComponent<Text>().color = new Color32(100, 69, 138, 255);
		PurchaseGreaseButton.transform.GetChild(2).GetComponent<Image>().color = new Color32(100, 69, 138, 255);
		PurchaseGreaseButton.transform.GetChild(4).GetComponent<Text>().color = new Color32(100, 69, 138, 255);

		PurchaseGreaseButton.transform.GetChild(1).gameObject.SetActive(true);
		PurchaseGreaseButton.transform.GetChild(2).gameObject.SetActive(true);

		yield return null;
	}

	IEnumerator AnimateRestlessArrow()
	{
		// Same sequence as AnimateSpeedArrow, applied to the restless button, arrow and price.
		PurchaseRestlessButton.transform.GetChild(3).GetComponent<Text>().color = Color.white;
		PurchaseRestlessButton.transform.GetChild(2).GetComponent<Image>().color = new Color32(52, 5, 82, 255);
		PurchaseRestlessButton.transform.GetChild(4).GetComponent<Text>().color = new Color32(52, 5, 82, 255);

		PurchaseRestlessButton.transform.GetComponent<Image>().color = Color.white;

		PurchaseRestlessButton.transform.GetChild(1).gameObject.SetActive(false);
		PurchaseRestlessButton.transform.GetChild(2).gameObject.SetActive(false);

		var restlessArrow = RestlessShopButton.transform.GetChild(0).transform.GetChild(1).gameObject;
		var restlessArrowColor = restlessArrow.GetComponent<Image>().color;
		restlessArrowColor.a = 1f;
		restlessArrow.GetComponent<Image>().color = restlessArrowColor;
		float dist = 2.5f;
		angleRestless = 0;

		while(PPM.LoadCoinsAmount() >= restlessUpgradePrice)
		{			
			angleRestless += dist * dist * Time.deltaTime;
			restlessArrow.transform.localScale = restlessArrowInitialPos.transform.localScale + new Vector3( dist * Mathf.Sin(angleRestless), dist * Mathf.Sin(angleRestless), dist * Mathf.Sin(angleRestless));
			yield return new WaitForSeconds(0.001f);
		}
		restlessArrowColor.a = 0f;
		restlessArrow.GetComponent<Image>().color = restlessArrowColor;

		restlessArrowColor = PurchaseRestlessButton.GetComponent<Image>().color;
		restlessArrowColor.a = 0.1f;
		PurchaseRestlessButton.GetComponent<Image>().color = restlessArrowColor;

		// --------- For Restless Upgrade Ad ------------------

		PurchaseRestlessButton.transform.GetChild(3).GetComponent<Text>().color = new Color32(100, 69, 138, 255);
		PurchaseRestlessButton.transform.GetChild(2).GetComponent<Image>().color = new Color32(100, 69, 138, 255);
		PurchaseRestlessButton.transform.GetChild(4).GetComponent<Text>().color = new Color32(100, 69, 138, 255);

		PurchaseRestlessButton.transform.GetChild(1).gameObject.SetActive(true);
		PurchaseRestlessButton.transform.GetChild(2).gameObject.SetActive(true);

		yield return null;
	}


	// ===================================================================



	// --------------------- Try Upgrade Methods --------------------------

	void TryUpgradeSpeed()
	{
		// The check and the deduction use the price of the current level; level, multiplier and
		// price are raised only afterwards. At level 2 the buy costs 3*2*200 = 1200, and the next
		// price becomes 6*3*200 = 3600.
		if (PPM.LoadCoinsAmount() >= speedUpgradePrice)
			{

				SC.PlayPurchaseUpgradeSound ();
			
			// Coins are saved first, and GameController.COINS is then set from the saved amount,
			// so both hold the same total before the game texts refresh.
			PPM.SaveCoinsAmount(PPM.LoadCoinsAmount() - speedUpgradePrice);
			GameController.COINS = PPM.LoadCoinsAmount();
			TM.UpdateGameTexts();

			speedLevel++;

			// The new level is saved before the figures are recomputed, so the next Start rebuilds
			// the same multiplier and price from it.
			PPM.SaveSpeedLevel (speedLevel);

			speedMultiplier = (speedLevel * (speedLevel + 1)) / 2;
			nextSpeedMultiplier = ((speedLevel + 1) * (speedLevel + 2)) / 2;

			speedUpgradePrice = speedMultiplier * speedLevel * 200;

			TM.UpdateSpeedUpgradeTexts ();
		}
	}

	void TryUpgradeGrease()
	{
		// Same order as TryUpgradeSpeed with the linear grease formula: at level 2 the buy costs
		// 2400, and level 3 then prices at 9*3*200 = 5400.
		if (PPM.LoadCoinsAmount() >= greaseUpgradePrice) {

				SC.PlayPurchaseUpgradeSound ();
			
			PPM.SaveCoinsAmount (PPM.LoadCoinsAmount () - greaseUpgradePrice);
			GameController.COINS = PPM.LoadCoinsAmount ();

			TM.UpdateGameTexts ();

			greaseLevel++;

			PPM.SaveGreaseLevel (greaseLevel);

			greaseMultiplier = (greaseLevel) * 3;
			nextGreaseMultiplier = ((greaseLevel + 1) * 3);

			greaseUpgradePrice = ((greaseMultiplier) * (greaseLevel) * 200);

			TM.UpdateGreaseUpgradeTexts ();
		}
	}

	void TryUpgradeRestless()
	{
		// Same order as TryUpgradeSpeed: at level 1 the buy costs 200, and level 2 then prices at
		// 3*2*200 = 1200.
		if (PPM.LoadCoinsAmount() >= restlessUpgradePrice) {

				SC.PlayPurchaseUpgradeSound ();
			
			PPM.SaveCoinsAmount (PPM.LoadCoinsAmount () - restlessUpgradePrice);
			GameController.COINS = PPM.LoadCoinsAmount ();

			TM.UpdateGameTexts ();

			restlessLevel++;

			PPM.SaveRestlessLevel (restlessLevel);

			// After a purchase, the restless multiplier and price are recomputed with the same
			// triangular formula as Start, so a restart shows the same figures.
			restlessMultiplier = (restlessLevel * (restlessLevel + 1)) / 2;
			nextRestlessMultiplier = ((restlessLevel + 1) * (restlessLevel + 2)) / 2;

			restlessUpgradePrice = ((restlessMultiplier) * (restlessLevel) * 200);

			TM.UpdateRestlessUpgradeTexts ();

		}
	}

	// -------------------- Functions to Open & Close Panel ---------------------

	IEnumerator MoveUpPanel()
	{
			SC.PlayOpenShopPanelSound ();

		panelState = PanelState.OPENING;

		// SmoothDamp only approaches its target, so the loop stops once y is within one unit below
		// initialPosition.y and the line after it sets the exact position. Only y is tested: a
		// panel already at or above that height snaps at once.
		while (buttonsPannel.transform.position.y < (initialPosition.y - 1)) {
			
			buttonsPannel.transform.position = Vector3.SmoothDamp(buttonsPannel.transform.position, initialPosition, ref panelMoveRefVelocity, smoothingTime);
			yield return new WaitForSeconds (0.01f);
		}

		buttonsPannel.transform.position = initialPosition;
		panelState = PanelState.OPENED;

		yield return null;
	}
	IEnumerator MoveDownPanel()
	{
		
			SC.PlayOpenShopPanelSound ();

		panelState = PanelState.CLOSING;

		// Mirror of MoveUpPanel: it stops within one unit above the closed target's y, then snaps,
		// and a panel already at or below that height snaps at once.
		while (buttonsPannel.transform.position.y > (PanelDownPos.transform.position.y + 1)) {

			buttonsPannel.transform.position = Vector3.SmoothDamp(buttonsPannel.transform.position, PanelDownPos.transform.position, ref panelCloseRefVelocity, smoothingTime);
			// The step waits 0.01 s, so at usual frame rates the panel moves once per frame.
			yield return new WaitForSeconds (0.01f);
		}

		buttonsPannel.transform.position = PanelDownPos.transform.position;
		panelState = PanelState.CLOSED;

		yield return null;
	}
}
