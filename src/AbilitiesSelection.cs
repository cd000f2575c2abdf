/*
 * Shop screen where the player fills ability slots before a run. Each buy button adds one pending
 * charge to its local counter, to the slot use and to totalPrice, and each revert button undoes
 * one. Update compares these against the slot limit (MAXABILITIES) and the coin total from Stats
 * to lock or unlock the buttons and price labels. Pending counts reach PlayerPrefs only when
 * saveAbilities runs. The purchased-slot count is read from the AddAbilitySlot component on the
 * same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AbilitiesSelection : MonoBehaviour
{
    private Stats stats;
    private AddAbilitySlot abilities;
    private Text maxAbilities;
    private int currentNumberAbilities;
    /// <summary>
    /// Set once a save has zeroed the counters; from then on they hold only what was bought since,
    /// and the stored charges are added to them.
    /// </summary>
    private bool hasSaved;
    /// <summary>
    /// Slot limit, saved as MAXABILITIES and raised by one on each AddAbilitySlot call.
    /// </summary>
    public int maxNumberAbilities;
    private GameObject mysteryIncrease;
    private GameObject thrustBoost;
    private GameObject instaPop;
    private GameObject mysteryRevert;
    private GameObject thrustRevert;
    private GameObject instaRevert;
    private GameObject mysteryPrice;
    private GameObject thrustPrice;
    private GameObject instaPrice;

    private Text mysteryCounter;
    private Text thrustCounter;
    private Text instaCounter;

    private int mysteryCounterInt;
    private int thrustCounterInt;
    private int instaCounterInt;
    [HideInInspector]
    public int totalPrice;
    private int coin;

    /// <summary>
    /// Default prices of 1, which can be changed in the Inspector.
    /// </summary>
    public int mysteryPriceInt = 1;
    public int thrustPriceInt = 1;
    public int instaPriceInt = 1;

    private AudioSource m_audioSource;
    public AudioClip buy;
    public AudioClip sell;


    void Awake()
    {
        stats = GameObject.Find("StatsLoader").GetComponent<Stats>();
        // GetComponent means AddAbilitySlot must sit on this same GameObject.
        abilities = GetComponent<AddAbilitySlot>();
        maxAbilities = GameObject.Find("maxAbillities").GetComponent<Text>();
        mysteryIncrease = GameObject.Find("mysteryIncrease");
        thrustBoost = GameObject.Find("thrustBoost");
        instaPop = GameObject.Find("instaPop");

        mysteryCounter = mysteryIncrease.GetComponentInChildren<Text>();
        thrustCounter = thrustBoost.GetComponentInChildren<Text>();
        // Each ability button's child Text shows its pending count.
        instaCounter = instaPop.GetComponentInChildren<Text>();

        mysteryRevert = GameObject.Find("mysteryRevert");
        thrustRevert = GameObject.Find("thrustRevert");
        instaRevert = GameObject.Find("instaRevert");

        mysteryPrice = GameObject.Find("mysteryPrice");
        thrustPrice = GameObject.Find("thrustPrice");
        instaPrice = GameObject.Find("instaPrice");

        m_audioSource = GetComponent<AudioSource>();


    }
    private void Start()
    {
        // coin is a copy; Update refreshes it from Stats every frame.
        coin = stats.coin;
        maxAbilities.text = currentNumberAbilities.ToString() + " / 3";
        // Slot use starts from the stored ABILITIES total, so charges saved earlier count against
        // the slot limit.
        currentNumberAbilities = PlayerPrefs.GetInt("ABILITIES", 0);
        maxNumberAbilities = PlayerPrefs.GetInt("MAXABILITIES", 0);


        instaCounterInt = PlayerPrefs.GetInt("INSTA", 0);
        mysteryCounterInt = PlayerPrefs.GetInt("MYSTERY", 0);
        thrustCounterInt = PlayerPrefs.GetInt("THRUST", 0);
        thrustCounter.text = thrustCounterInt.ToString();
        mysteryCounter.text = mysteryCounterInt.ToString();
        instaCounter.text = instaCounterInt.ToString();


        // While no slot has been bought, the "x / max" label stays blank.
        if (abilities.hasBoughtFirstSlot == 0)
        {
            maxAbilities.text = string.Empty;
        }

        // With no coins, every buy button, its colour pulse and its price label are turned off.
        if (coin <= 0)
        {
            mysteryIncrease.GetComponent<Button>().interactable = false;
            thrustBoost.GetComponent<Button>().interactable = false;
            instaPop.GetComponent<Button>().interactable = false;

            mysteryIncrease.GetComponent<ColourLerp>().enabled = false;
            thrustBoost.GetComponent<ColourLerp>().enabled = false;
            instaPop.GetComponent<ColourLerp>().enabled = false;

            mysteryPrice.SetActive(false);
            thrustPrice.SetActive(false);
            instaPrice.SetActive(false);
        }


        // Runs the same per-price check as Update's else branch once, so the first frame already
        // matches.
        if (abilities.hasBoughtFirstSlot >= 1)
        {
            print("check");
            if (coin - totalPrice >= mysteryPriceInt)
            {
                mysteryIncrease.GetComponent<Button>().interactable = true;
                mysteryIncrease.GetComponent<ColourLerp>().enabled = true;
                mysteryPrice.SetActive(true);
            }
            else
            {
                mysteryIncrease.GetComponent<Button>().interactable = false;
                mysteryIncrease.GetComponent<ColourLerp>().enabled = false;
                mysteryPrice.SetActive(false);
            }

            if (coin - totalPrice >= thrustPriceInt)
            {
                thrustBoost.GetComponent<Button>().interactable = true;
                thrustBoost.GetComponent<ColourLerp>().enabled = true;
                thrustPrice.SetActive(true);
            }
            else
            {
                thrustBoost.GetComponent<Button>().interactable = false;
                thrustBoost.GetComponent<ColourLerp>().enabled = false;
                thrustPrice.SetActive(false);
            }

            if (coin - totalPrice >= instaPriceInt)
            {
                instaPop.GetComponent<Button>().interactable = true;
                instaPop.GetComponent<ColourLerp>().enabled = true;
                instaPrice.SetActive(true);
            }
            else
            {
                instaPop.GetComponent<Button>().interactable = false;
                instaPop.GetComponent<ColourLerp>().enabled = false;
                instaPrice.SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        coin = stats.coin;
        int storedAbilities = hasSaved ? PlayerPrefs.GetInt("ABILITIES", 0) : 0;
        // Once a slot is bought, the label reads current / limit, for example "1 / 2".
        if (abilities.hasBoughtFirstSlot != 0)
        {
            maxAbilities.text = (currentNumberAbilities + storedAbilities).ToString() + " / " + maxNumberAbilities.ToString();
        }
        

       

        // Every button locks when the slots are full or the pending total has reached the coins.
        // Example with 5 coins and all prices 1: with a limit of 3, three buys give 3 >= 3 and
        // lock. With a limit of 10, the fifth buy brings totalPrice to 5 >= 5 and locks.
        if (currentNumberAbilities + storedAbilities >= maxNumberAbilities || totalPrice >= coin)
        {
            mysteryIncrease.GetComponent<Button>().interactable = false;
            thrustBoost.GetComponent<Button>().interactable = false;
            instaPop.GetComponent<Button>().interactable = false;

            mysteryIncrease.GetComponent<ColourLerp>().enabled = false;
            thrustBoost.GetComponent<ColourLerp>().enabled = false;
            instaPop.GetComponent<ColourLerp>().enabled = false;

            mysteryPrice.SetActive(false);
            thrustPrice.SetActive(false);
            instaPrice.SetActive(false);
        }
        else if (abilities.hasBoughtFirstSlot >= 1)
        {
            // Each button is checked against the coins left after the pending total.
            if (coin - totalPrice >= mysteryPriceInt)
            {
                mysteryIncrease.GetComponent<Button>().interactable = true;
                mysteryIncrease.GetComponent<ColourLerp>().enabled = true;
                mysteryPrice.SetActive(true);
            }
            else
            {
                mysteryIncrease.GetComponent<Button>().interactable = false;
                mysteryIncrease.GetComponent<ColourLerp>().enabled = false;
                mysteryPrice.SetActive(false);
            }

            if (coin - totalPrice >= thrustPriceInt)
            {
                thrustBoost.GetComponent<Button>().interactable = true;
                thrustBoost.GetComponent<ColourLerp>().enabled = true;
                thrustPrice.SetActive(true);
            }
            else
            {
                thrustBoost.GetComponent<Button>().interactable = false;
                thrustBoost.GetComponent<ColourLerp>().enabled = false;
                thrustPrice.SetActive(false);
            }

            if (coin - totalPrice >= instaPriceInt)
            {
                instaPop.GetComponent<Button>().interactable = true;
                instaPop.GetComponent<ColourLerp>().enabled = true;
                instaPrice.SetActive(true);
            }
            else
            {
                instaPop.GetComponent<Button>().interactable = false;
                instaPop.GetComponent<ColourLerp>().enabled = false;
                instaPrice.SetActive(false);
            }
        }

        // At a count of zero the revert button and the counter text are hidden; buying that
        // ability brings them back.
        if (thrustCounterInt == 0)
        {
            thrustRevert.SetActive(false);
            thrustCounter.text = string.Empty;
        }
        if (mysteryCounterInt == 0)
        {
            mysteryRevert.SetActive(false);
            mysteryCounter.text = string.Empty;
        }
        if(instaCounterInt == 0)
        {
            instaRevert.SetActive(false);
            instaCounter.text = string.Empty;
        }
    }
    /// <summary>
    /// Adds one pending Mystery charge. It raises the slot use and the counter by one, adds its
    /// price to totalPrice and shows the revert button. The next two methods do the same for their
    /// abilities.
    /// </summary>
    public void MysteryIncrease()
    {
        currentNumberAbilities += 1;
        mysteryCounterInt += 1;
        mysteryCounter.text = mysteryCounterInt.ToString();
        mysteryRevert.SetActive(true);
        m_audioSource.PlayOneShot(buy);

        totalPrice += mysteryPriceInt;

    }

    public void ThrustBoost()
    {
        currentNumberAbilities += 1;
        thrustCounterInt += 1;
        thrustCounter.text = thrustCounterInt.ToString();
        thrustRevert.SetActive(true);
        m_audioSource.PlayOneShot(buy);

        totalPrice += thrustPriceInt;
    }

    public void InstaPop()
    {
        currentNumberAbilities += 1;
        instaCounterInt += 1;
        instaCounter.text = instaCounterInt.ToString();
        instaRevert.SetActive(true);
        m_audioSource.PlayOneShot(buy);

        totalPrice += instaPriceInt;
    }

    /// <summary>
    /// Removes one Mystery charge and its price from the totals. The revert button hides once the
    /// count reaches zero, so it is offered only while a charge remains.
    /// </summary>
    public void MysteryRevert()
    {
        mysteryCounterInt -= 1;
        mysteryCounter.text = mysteryCounterInt.ToString();
        currentNumberAbilities -= 1;
        m_audioSource.PlayOneShot(sell);

        totalPrice -= mysteryPriceInt;
    }

    public void ThrustRevert()
    {
        thrustCounterInt -= 1;
        thrustCounter.text = thrustCounterInt.ToString();
        currentNumberAbilities -= 1;
        m_audioSource.PlayOneShot(sell);

        totalPrice -= thrustPriceInt;
    }

    public void InstaRevert()
    {
        instaCounterInt -= 1;
        instaCounter.text = instaCounterInt.ToString();
        currentNumberAbilities -= 1;
        m_audioSource.PlayOneShot(sell);

        totalPrice -= instaPriceInt;
    }


    /// <summary>
    /// Zeroes the local counts and the stored ability keys; MAXABILITIES and the purchased-slot
    /// count are kept.
    /// </summary>
    public void ResetAbilities()
    {
        currentNumberAbilities = 0;
        mysteryCounterInt = 0;
        thrustCounterInt = 0;
        instaCounterInt = 0;
        totalPrice = 0;

        PlayerPrefs.SetInt("MYSTERY", 0);
        PlayerPrefs.SetInt("THRUST", 0);
        PlayerPrefs.SetInt("INSTA", 0);
        PlayerPrefs.SetInt("ABILITIES", 0);

    }

    /// <summary>
    /// Raises the slot limit by one and saves it at once, so it is kept even if the pending
    /// abilities are never saved.
    /// </summary>
    public void AddAbilitySlot()
    {
        maxNumberAbilities += 1;
        PlayerPrefs.SetInt("MAXABILITIES", maxNumberAbilities);
        m_audioSource.PlayOneShot(buy);
    }

    public void saveAbilities()
    {
        // The coroutine is started by its name as a string, so renaming SaveAndReset would stop it
        // from starting, with no error at compile time.
        StartCoroutine("SaveAndReset");

    }

    /// <summary>
    /// Writes the pending counts to PlayerPrefs, added to the stored ones after an earlier save.
    /// Half a second later it zeroes the local counters but leaves totalPrice unchanged.
    /// </summary>
    IEnumerator SaveAndReset()
    {

        PlayerPrefs.SetInt("ABILITIES", currentNumberAbilities + (hasSaved ? PlayerPrefs.GetInt("ABILITIES", 0) : 0));

        PlayerPrefs.SetInt("MYSTERY", mysteryCounterInt + (hasSaved ? PlayerPrefs.GetInt("MYSTERY", 0) : 0));
        PlayerPrefs.SetInt("THRUST", thrustCounterInt + (hasSaved ? PlayerPrefs.GetInt("THRUST", 0) : 0));
        PlayerPrefs.SetInt("INSTA", instaCounterInt + (hasSaved ? PlayerPrefs.GetInt("INSTA", 0) : 0));

        // After the wait, Update sees the zero counts and clears the counter text and the revert
        // buttons.
        yield return new WaitForSeconds(0.5f);
        mysteryCounterInt = 0;
        thrustCounterInt = 0;
        instaCounterInt = 0;
        currentNumberAbilities = 0;
        hasSaved = true;


    }



}
