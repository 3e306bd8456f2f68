/*
 * Callers read and write progress only through these Load and Save pairs, so each key string must
 * match between a Load and its Save. The fill amount is the one float: it is stored with SetFloat
 * and read with GetFloat.
 */
using UnityEngine;

/// <summary>
/// Loads and saves the game's progress in PlayerPrefs, one key per value. A value never saved
/// loads as 0.
/// </summary>
public class PlayerPrefsManager : MonoBehaviour {

    public int LoadSpinnerLevel()
    {
        return PlayerPrefs.GetInt("SpinnerLevel");
    }

    public void SaveSpinnerLevel(int level)
    {
        PlayerPrefs.SetInt("SpinnerLevel", level);
    }

    public float LoadSpinnerLevelFillAmount()
    {
        // This key is read as a float, so it must only be written by SaveSpinnerLevelFillAmount's
        // SetFloat.
        return PlayerPrefs.GetFloat("SpinnerLevelFillAmount");
    }

    public void SaveSpinnerLevelFillAmount(float fillAmount)
    {
        PlayerPrefs.SetFloat("SpinnerLevelFillAmount", fillAmount);
    }

    public int LoadSelectedSpinner()
    {
        return PlayerPrefs.GetInt("SelectedSpinner");
    }

    public void SaveSelectedSpinner(int spinner)
    {
        PlayerPrefs.SetInt("SelectedSpinner", spinner);
    }

    // Each spinner has its own key; 1 means unlocked.
    public int LoadSpinnerUnlocked(int spinner)
    {
        // The key joins the name and the index, so spinner 5 uses SpinnerUnlocked5. Nothing here
        // writes 0, so an unlock is never taken back through this class.
        return PlayerPrefs.GetInt("SpinnerUnlocked" + spinner);
    }

    public void SaveSpinnerUnlocked(int spinner)
    {
        PlayerPrefs.SetInt("SpinnerUnlocked" + spinner, 1);
    }

    public int LoadCoinsAmount()
    {
        return PlayerPrefs.GetInt("CoinsAmount");
    }

    public void SaveCoinsAmount(int coins)
    {
        // This overwrites the total, so callers pass the new balance, not an amount to add.
        PlayerPrefs.SetInt("CoinsAmount", coins);
    }

    public int LoadBestSpinAmount()
    {
        return PlayerPrefs.GetInt("BestSpinAmount");
    }

    public int LoadSpeedLevel()
    {
        return PlayerPrefs.GetInt("SpeedLevel");
    }

    public void SaveSpeedLevel(int level)
    {
        PlayerPrefs.SetInt("SpeedLevel", level);
    }

    public int LoadGreaseLevel()
    {
        return PlayerPrefs.GetInt("GreaseLevel");
    }

    public void SaveGreaseLevel(int level)
    {
        PlayerPrefs.SetInt("GreaseLevel", level);
    }

    public int LoadRestlessLevel()
    {
        return PlayerPrefs.GetInt("RestlessLevel");
    }

    public void SaveRestlessLevel(int level)
    {
        PlayerPrefs.SetInt("RestlessLevel", level);
    }
}
