/*
 * Tracks a spinner unlock progression and the shop UI for it. A fill bar grows with the spin speed
 * read from SpinnerControl, each full bar raises the static level by one, and the shop entry at
 * the new level can then be unlocked and selected. Each child of this object is one shop entry,
 * and that entry's children are used by index: 0 and 1 are swapped to mark the selected entry, 2
 * holds the sprite copied to the main image, 3 is a lock overlay with its own button, and 4 is a
 * label with an Animator. Level, fill, unlocked entries and the selection are persisted through
 * PPM.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SpinnerShopManager : MonoBehaviour
{

    [Header("Main Spinner")]
    public Image MainSpinnerImage;

    [Header("Managers")]
    public PlayerPrefsManager PPM;

    
    [Header("Spinner Level Management")]
    public GameObject SpinnerButtonImage;
    public Image LevelFillImage;
    
    /// <summary>
    /// Shared level counter, starting at 1; entries with an index below it count as unlocked, and
    /// Update never raises it past the entry count.
    /// </summary>
    public static int spinnerLevel;

    private float previousFill;
    /// <summary>
    /// Set when a full bar raises spinnerLevel and cleared when that entry is unlocked, so one full
    /// bar adds only one level.
    /// </summary>
    public bool levelAdded;

    private GameObject[] Spinners;
    public static int maxSpinners;


    private Color32 OTHER;
    private Color32 ORIGINAL;

    // Use this for initialization
    void Start ()
    {
        OTHER = new Color32(41, 127, 184, 255);
        ORIGINAL = new Color32(53, 152, 219, 255);

        // Only sized here; the delayed calls below fill and use it after Start returns.
        Spinners = new GameObject[transform.childCount];

        // The staggered delays make these run in order: entries are collected before listeners are
        // attached and before saved unlocks are applied to them.
        Invoke("PopulateSpinnersArray", 0.05f);
        Invoke("AddListeners", 0.06f);
        Invoke("LoadPrefValues", 0.07f);

        // A stored level of 0 means nothing was saved yet, so progress starts at level 1.
        if (PPM.LoadSpinnerLevel() == 0)
            PPM.SaveSpinnerLevel(1);

        spinnerLevel = PPM.LoadSpinnerLevel();
        LevelFillImage.fillAmount = PPM.LoadSpinnerLevelFillAmount();

        levelAdded = false;

        // Persists the fill every 10 seconds, the first time after 1 second, rather than every
        // frame.
        InvokeRepeating("SaveFillAmount", 1f, 10f);

        maxSpinners = Spinners.Length;
    }

    void SaveFillAmount()
    {
        PPM.SaveSpinnerLevelFillAmount(LevelFillImage.fillAmount);
    }

    // Update is called once per frame
    void Update ()
    {
        // Progress per frame is the spin speed divided by a million times the level, so higher
        // levels fill more slowly; for example, a speed of 500000 at level 2 adds 0.25.
        // Image.fillAmount is clamped to 0..1, which lets the exact comparison with 1 below
        // succeed.
        LevelFillImage.fillAmount += (SpinnerControl.angularVelocity / (spinnerLevel * 1000000));


        // The level goes up only once per full bar and never past the entry count; the bar then
        // stays full until an unlock resets it.
        if ((LevelFillImage.fillAmount == 1) && (!levelAdded) && (spinnerLevel < Spinners.Length))
        {
            spinnerLevel++;
            levelAdded = true;
            StartCoroutine("BlinkSpinnerImage");
        }

    }
    
    IEnumerator BlinkSpinnerImage()
    {
        // Blinks the button every quarter second for as long as the bar stays full, then leaves it
        // shown once an unlock resets the fill to 0.
        while(LevelFillImage.fillAmount == 1)
        {
            SpinnerButtonImage.SetActive(true);
            yield return new WaitForSeconds(0.25f);
            SpinnerButtonImage.SetActive(false);
            yield return new WaitForSeconds(0.25f);
        }
        SpinnerButtonImage.SetActive(true);
        yield return null;
    }
    

    void LoadPrefValues()
    {
        for (int i = 0; i < Spinners.Length; i++)
        {
            // Every overlay starts visible as locked; only entries saved as unlocked lose their
            // button and are hidden and made transparent below.
            Spinners[i].transform.GetChild(3).gameObject.SetActive(true);

            //unlocked
            if (PPM.LoadSpinnerUnlocked(i) == 1)
            {
                if (Spinners[i].transform.GetChild(3) != null)
                {
                    Destroy(Spinners[i].transform.GetChild(3).GetComponent<Button>());
                    Spinners[i].transform.GetChild(3).gameObject.SetActive(false);
                    Spinners[i].transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(false);

                    Color col = Spinners[i].transform.GetChild(3).GetComponent<Image>().color;
                    col.a = 0;
                    Spinners[i].transform.GetChild(3).GetComponent<Image>().color = col;
                }
            }

        }

        // Runs after the overlays are set, so the saved selection is applied on top of them.
        SetSpinnerSprite(PPM.LoadSelectedSpinner());

    }
	
    void PopulateSpinnersArray()
    {
        for (int i = 0; i < Spinners.Length; i++)
        {
            Spinners[i] = transform.GetChild(i).gameObject;
        }
    }

    void AddListeners()
    {
        int index = 0;
        foreach (GameObject spinner in Spinners)
        {

            // Copy of the counter, so each lambda captures its own index instead of the shared
            // variable's final value.
            int i = index;

            spinner.GetComponent<Button>().onClick.AddListener(() => SetSpinnerSprite(i));

            index++;
        }

        index = 0;
        foreach (GameObject spinner in Spinners)
        {
            int i = index;

            // The overlay button on child 3 unlocks its entry, while the entry's own button in the
            // loop above only selects it.
            spinner.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() => UnlockSpinner(i));

            index++;
        }

    }

    public void UnlockSpinnerinShop(int i)
    {

        // Only the entry at the newest level, index spinnerLevel - 1, can be unlocked; calls for
        // other indices do nothing.
        if (i == spinnerLevel - 1)
        {
            if (Spinners.Length == i)
                return;

            Spinners[i].transform.GetChild(3).gameObject.SetActive(false);

            if (Spinners[i].transform.GetChild(3) != null)
            {
                Destroy(Spinners[i].transform.GetChild(3).GetComponent<Button>());

                Color col = Spinners[i].transform.GetChild(3).GetComponent<Image>().color;
                col.a = 0;
                Spinners[i].transform.GetChild(3).GetComponent<Image>().color = col;

                Spinners[i].transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(false);

                // Resetting the fill and levelAdded starts progress toward the next level and ends
                // the blink loop.
                LevelFillImage.fillAmount = 0;
                levelAdded = false;
                PPM.SaveSpinnerLevel(spinnerLevel);
                PPM.SaveSpinnerUnlocked(i);
            }

            if (Spinners[i].transform.GetChild(4) != null)
            {
                // Marks the fresh unlock; SetSpinnerSprite clears this label when the entry is
                // selected.
                Spinners[i].transform.GetChild(4).GetComponent<Text>().text = "NEW";
                Spinners[i].transform.GetChild(4).GetComponent<Animator>().enabled = true;
            }

        }


    }
    /// <summary>
    /// Overlay-button variant of the unlock: it sets the overlay to full alpha and selects the
    /// entry at once, instead of hiding the overlay and showing the NEW label.
    /// </summary>
    void UnlockSpinner(int i)
    {

        if(i == spinnerLevel - 1)
        {
            if (Spinners[i].transform.GetChild(3) != null)
            {
                Destroy(Spinners[i].transform.GetChild(3).GetComponent<Button>());
                Spinners[i].transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(false);

                Color col = Spinners[i].transform.GetChild(3).GetComponent<Image>().color;
                col.a = 1;
                Spinners[i].transform.GetChild(3).GetComponent<Image>().color = col;

                SetSpinnerSprite(i);

                LevelFillImage.fillAmount = 0;
                levelAdded = false;
                PPM.SaveSpinnerLevel(spinnerLevel);
                PPM.SaveSpinnerUnlocked(i);
            }

            
        }

    }

    void SetSpinnerSprite(int buttonId)
    {
        Spinners[0].transform.GetChild(3).gameObject.SetActive(false); 
        for (int i = 0; i < Spinners.Length; i++)
        {
            // Puts every entry into the unselected state before the chosen one is switched below.
            Spinners[i].transform.GetChild(1).gameObject.SetActive(true);
            Spinners[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        MainSpinnerImage.sprite = Spinners[buttonId].transform.GetChild(2).GetComponent<Image>().sprite;
        Spinners[buttonId].transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(false);

        Spinners[buttonId].transform.GetChild(1).gameObject.SetActive(false);
        Spinners[buttonId].transform.GetChild(0).gameObject.SetActive(true);

        // The selected entry's overlay is made opaque, while the loop below makes the other
        // unlocked overlays transparent.
        Color col = Spinners[buttonId].transform.GetChild(3).GetComponent<Image>().color;
        col.a = 1;
        Spinners[buttonId].transform.GetChild(3).GetComponent<Image>().color = col;

        // Only entries below spinnerLevel are unlocked, so only their overlays are made
        // transparent; while levelAdded, the last of them still waits for its unlock.
        for (int i = 0; i < (levelAdded ? spinnerLevel - 1 : spinnerLevel); i++)
        {
            if ((i != buttonId) && (i < Spinners.Length))
            {
                Color col2 = Spinners[i].transform.GetChild(3).GetComponent<Image>().color;
                col2.a = 0;
                Spinners[i].transform.GetChild(3).GetComponent<Image>().color = col2;
            }
        }

        PPM.SaveSelectedSpinner(buttonId);

        if (Spinners[buttonId].transform.GetChild(4) != null)
        {
            // Clears any NEW label set by UnlockSpinnerinShop once the entry is picked.
            Spinners[buttonId].transform.GetChild(4).GetComponent<Text>().text = string.Empty;
            Spinners[buttonId].transform.GetChild(4).GetComponent<Animator>().enabled = false;
        }

    }

    



}
