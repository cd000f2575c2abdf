/*
 * Drives the shop's slot-upgrade buttons. A saved count of bought slots (0 to 3, key
 * "ABILITYSLOT") decides which single button is shown, and the coin total read from Stats each
 * frame decides whether that button can be pressed. The Buy methods are called by the buttons;
 * they advance the count and save it, and Update then keeps the display in step. No coins are
 * taken here.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddAbilitySlot : MonoBehaviour
{
    private Stats stats;
    private GameObject addAbility_1;
    private GameObject addAbility_2;
    private GameObject addAbility_3;
    /// <summary>
    /// Despite its name this counts purchased slots from 0 to 3; it is not a yes/no flag.
    /// </summary>
    public int hasBoughtFirstSlot;
    public int coin;

    private void Awake()
    {
        stats = GameObject.Find("StatsLoader").GetComponent<Stats>();
        addAbility_1 = GameObject.Find("addAbilitySlot");
        addAbility_2 = GameObject.Find("addAbilitySlot_2");
        addAbility_3 = GameObject.Find("addAbilitySlot_3");
    }
    // Start is called before the first frame update
    void Start()
    {
        coin = stats.coin;
        hasBoughtFirstSlot = PlayerPrefs.GetInt("ABILITYSLOT", 0);
        addAbility_1.GetComponent<Button>().interactable = false;

        // Start hides every button, and Update shows the right one again on the first frame.
        addAbility_1.SetActive(false);
        addAbility_2.SetActive(false);
        addAbility_3.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        coin = stats.coin;
        // Only the button for the next slot is shown: a count of 0 shows the first, 1 the second
        // and 2 the third.
        if (hasBoughtFirstSlot == 0)
        {
            addAbility_1.SetActive(true);
        } else { addAbility_1.SetActive(false); }

        if (hasBoughtFirstSlot == 1)
        {
            addAbility_2.SetActive(true);
        } else { addAbility_2.SetActive(false); }

        if (hasBoughtFirstSlot == 2)
        {
            addAbility_3.SetActive(true);
        } else { addAbility_3.SetActive(false); }

        // These thresholds mean at least 40, 180 and 420 coins. For example, with 200 coins and a
        // count of 1, the second button is shown and can be pressed because 200 > 179.
        if (coin > 39)
        {
            addAbility_1.GetComponent<Button>().interactable = true;
        } else { addAbility_1.GetComponent<Button>().interactable = false; }
        if (coin > 179)
        {
            addAbility_2.GetComponent<Button>().interactable = true;
        } else { addAbility_2.GetComponent<Button>().interactable = false; }
        if (coin > 419)
        {
            addAbility_3.GetComponent<Button>().interactable = true;
        } else { addAbility_3.GetComponent<Button>().interactable = false; }

        // A count of 3 or more hides all three buttons, so nothing more is offered.
        if(hasBoughtFirstSlot > 2)
        {
            addAbility_1.SetActive(false);
            addAbility_2.SetActive(false);
            addAbility_3.SetActive(false);
        }

       

    }
    public void BuyFirstAbilitySlot()
    {
        addAbility_1.SetActive(false);
        hasBoughtFirstSlot = 1;
        PlayerPrefs.SetInt("ABILITYSLOT", hasBoughtFirstSlot);
        addAbility_2.SetActive(true);
    }
    public void BuySecondAbilitySlot()
    {
        addAbility_2.SetActive(false);
        hasBoughtFirstSlot = 2;
        PlayerPrefs.SetInt("ABILITYSLOT", hasBoughtFirstSlot);
        addAbility_3.SetActive(true);
    }
    public void BuyThirdAbilitySlot()
    {
        addAbility_3.SetActive(false);
        hasBoughtFirstSlot = 3;
        PlayerPrefs.SetInt("ABILITYSLOT", hasBoughtFirstSlot);
    }
}
