/*
 * Runs a shop screen for two equipment slots of four options each, where option 0 is free and
 * options 1 to 3 must be bought. Ownership flags and each slot's equipped index persist in
 * PlayerPrefs; Start loads them, shows a coin marker on every unowned item and highlights the
 * equipped ones. Every frame Update reads the balance from Stats, greys out unaffordable unowned
 * buttons and shows only the option at each slot's scroll column. The scroll methods move that
 * column, while the Select methods call Stats.BuyShop on first purchase and save the new equipped
 * index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Shop : MonoBehaviour
{
    Stats stats;

    AudioSource m_audioSource; 
    public AudioClip buy;
    public AudioClip select;

    GameObject scopeRed;
    GameObject scopeGreen;
    GameObject scopeYellow;
    GameObject scopePurple;

    GameObject spike01;
    GameObject spike02;
    GameObject spike03;
    GameObject spike04;

    GameObject selectRed;
    GameObject selectGreen;                                                                                     
    GameObject selectYellow;
    GameObject selectPurple;
    GameObject selectSpike01;
    GameObject selectSpike02;
    GameObject selectSpike03;                                                                                   
    GameObject selectSpike04;

    GameObject coinGreen;
    GameObject coinYellow;
    GameObject coinPurple;
    GameObject coinSpike02;
    GameObject coinSpike03;
    GameObject coinSpike04;

    /// <summary>
    /// Preview column shown for each slot, kept in 0..3 by the scroll methods; it starts at the
    /// saved selection but is independent of it afterwards, since the Select methods never change
    /// it.
    /// </summary>
    private int columnNumberSlot01;
    private int columnNumberSlot02;
    private int coin;
    /// <summary>
    /// Price of the item being bought, written just before stats.BuyShop(), which takes no
    /// arguments.
    /// </summary>
    [HideInInspector]
    public int buyCoin;
    /// <summary>
    /// Ownership flags, 1 once an item has been bought and 0 otherwise; loaded in Start and set by
    /// the matching Select method.
    /// </summary>
    private int green;
    private int yellow;
    private int purple;
    private int spike02Int;
    private int spike03Int;
    private int spike04Int;
    /// <summary>
    /// Equipped index per slot, as saved under SLOT01 and SLOT02.
    /// </summary>
    private int slot01selection;
    private int slot02selection;
    

    void Awake()
    {
        // All lookups are by object name, and GameObject.Find skips inactive objects, so each
        // named object must exist and be active when Awake runs.
        stats = GameObject.Find("StatsLoader").GetComponent<Stats>();
        // The one AudioSource on this object plays both the buy and select clips.
        m_audioSource = GetComponent<AudioSource>();
        
        scopeRed = GameObject.Find("Slot01red");
        scopeGreen = GameObject.Find("Slot01green");
        scopeYellow = GameObject.Find("Slot01yellow");
        scopePurple = GameObject.Find("Slot01purple");
        spike01 = GameObject.Find("Slot02spike01");
        spike02 = GameObject.Find("Slot02spike02");
        spike03 = GameObject.Find("Slot02spike03");
        spike04 = GameObject.Find("Slot02spike04");
        selectRed = GameObject.Find("redSelect");
        selectGreen = GameObject.Find("greenSelect");
        selectYellow = GameObject.Find("yellowSelect");
        selectPurple = GameObject.Find("purpleSelect");
        selectSpike01 = GameObject.Find("spike01Select");
        selectSpike02 = GameObject.Find("spike02Select");
        selectSpike03 = GameObject.Find("spike03Select");
        selectSpike04 = GameObject.Find("spike04Select");
        coinGreen = GameObject.Find("greenCoin");
        coinYellow = GameObject.Find("yellowCoin");
        coinPurple = GameObject.Find("purpleCoin");
        coinSpike02 = GameObject.Find("spike02Coin");
        coinSpike03 = GameObject.Find("spike03Coin");
        coinSpike04 = GameObject.Find("spike04Coin");
        

    }

    // Start is called before the first frame update
    void Start()
    {
        
        // All highlights start hidden so the checks below leave only the saved one visible in each
        // slot.
        selectRed.SetActive(false);
        selectGreen.SetActive(false);
        selectYellow.SetActive(false);
        selectPurple.SetActive(false);
        selectSpike01.SetActive(false);
        selectSpike02.SetActive(false);
        selectSpike03.SetActive(false);
        selectSpike04.SetActive(false);

        // GetInt with default 0 means that, with no keys stored, nothing is owned and both slots
        // equip option 0.
        green = PlayerPrefs.GetInt("GREENSCOPE", 0);
        yellow = PlayerPrefs.GetInt("YELLOWSCOPE", 0);
        purple = PlayerPrefs.GetInt("PURPLESCOPE", 0);
        spike02Int = PlayerPrefs.GetInt("SPIKE02", 0);
        spike03Int = PlayerPrefs.GetInt("SPIKE03", 0);
        spike04Int = PlayerPrefs.GetInt("SPIKE04", 0);
        slot01selection = PlayerPrefs.GetInt("SLOT01", 0);
        slot02selection = PlayerPrefs.GetInt("SLOT02", 0);

        // A visible coin marks an item still for sale; owned items hide it.
        if (green == 0){
            coinGreen.SetActive(true);
        }
        else{
            coinGreen.SetActive(false);
        }
        if (yellow == 0){
            coinYellow.SetActive(true);
        }
        else{
            coinYellow.SetActive(false);
        }
        if (purple == 0){
            coinPurple.SetActive(true);
        }
        else{
            coinPurple.SetActive(false);
        }
        if (spike02Int == 0){
            coinSpike02.SetActive(true);
        }
        else{
            coinSpike02.SetActive(false);
        }
        if (spike03Int == 0){
            coinSpike03.SetActive(true);
        }
        else{
            coinSpike03.SetActive(false);
        }
        if (spike04Int == 0){
            coinSpike04.SetActive(true);
        }
        else{
            coinSpike04.SetActive(false);
        }

        // The preview opens on the equipped option; a saved value outside 0..3 highlights nothing
        // here.
        columnNumberSlot01 = slot01selection;
        columnNumberSlot02 = slot02selection;

        if(columnNumberSlot01 == 0){
        selectRed.SetActive(true);
        }
        if(columnNumberSlot01 == 1){
        selectGreen.SetActive(true);
        }
        if(columnNumberSlot01 == 2){
        selectYellow.SetActive(true);
        }
        if(columnNumberSlot01 == 3){
        selectPurple.SetActive(true);
        }
        if(columnNumberSlot02 == 0){
        selectSpike01.SetActive(true);
        }
        if(columnNumberSlot02 == 1){
        selectSpike02.SetActive(true);
        }
        if(columnNumberSlot02 == 2){
        selectSpike03.SetActive(true);
        }
        if(columnNumberSlot02 == 3){
        selectSpike04.SetActive(true);
        }

    }

    // Update is called once per frame
    void Update()
    {
      // The balance is re-read from Stats every frame, so any change to stats.coin reaches the
      // buttons by the next frame.
      coin = stats.coin;

        // The threshold is 50 for all three scopes: below it only unowned scopes become
        // non-interactable, so owned ones stay clickable for re-equipping; at 50 or more all three
        // are enabled. The spike checks below use 160, 320 and 480, so with 200 coins spike02 is
        // enabled while unowned spike03 and spike04 are not.
        if(coin < 50){
            if(green != 1){
                scopeGreen.GetComponent<Button>().interactable = false;
            }            
            if(yellow != 1){
                scopeYellow.GetComponent<Button>().interactable = false;
            }            
            if(purple != 1){
                scopePurple.GetComponent<Button>().interactable = false;
            }
        }
        else {
            scopeGreen.GetComponent<Button>().interactable = true;
            scopeYellow.GetComponent<Button>().interactable = true;
            scopePurple.GetComponent<Button>().interactable = true;
        }

        if(coin < 160) {
            if(spike02Int != 1){
                spike02.GetComponent<Button>().interactable = false;
            }
        }
        else{
            spike02.GetComponent<Button>().interactable = true;
        }

        if(coin < 320) {
            if(spike03Int != 1){
                spike03.GetComponent<Button>().interactable = false;
            }
        }
        else{
            spike03.GetComponent<Button>().interactable = true;
        }

        if(coin < 480) {
            if(spike04Int != 1){
                spike04.GetComponent<Button>().interactable = false;
            }
        }
        else{
            spike04.GetComponent<Button>().interactable = true;
        }

        // The sprite animation runs only on owned spikes; unowned ones keep whatever sprite they
        // show when the component is disabled.
        if(spike02Int == 0){
            spike02.GetComponent<Slot02Animation>().enabled = false;
        }
        else {
            spike02.GetComponent<Slot02Animation>().enabled = true;
        }

        if(spike03Int == 0){
            spike03.GetComponent<Slot02Animation>().enabled = false;
        }
        else {
            spike03.GetComponent<Slot02Animation>().enabled = true;
        }

        if(spike04Int == 0){
            spike04.GetComponent<Slot02Animation>().enabled = false;
        }
        else {
            spike04.GetComponent<Slot02Animation>().enabled = true;
        }

        // Each option is active only when its index equals the slot's column, so at most one per
        // slot is visible; the interactable updates above work on these objects whether they are
        // active or not.
        if(columnNumberSlot01 == 0){
            scopeRed.SetActive(true);
        }
        else {
            scopeRed.SetActive(false);
        }
        if(columnNumberSlot01 == 1){
            scopeGreen.SetActive(true);
        }
        else {
            scopeGreen.SetActive(false);
        }
        if(columnNumberSlot01 == 2){
            scopeYellow.SetActive(true);
        }
        else {
            scopeYellow.SetActive(false);
        }
        if(columnNumberSlot01 == 3){
            scopePurple.SetActive(true);
        }
        else {
            scopePurple.SetActive(false);
        }

        if(columnNumberSlot02 == 0){
            spike01.SetActive(true);
        }
        else {
            spike01.SetActive(false);
        }
        if(columnNumberSlot02 == 1){
            spike02.SetActive(true);
        }
        else {
            spike02.SetActive(false);
        }
        if(columnNumberSlot02 == 2){
            spike03.SetActive(true);
        }
        else {
            spike03.SetActive(false);
        }
        if(columnNumberSlot02 == 3){
            spike04.SetActive(true);
        }
        else {
            spike04.SetActive(false);
        }
    }

    /// <summary>
    /// Cycles the slot-1 preview forward, wrapping 3 to 0; the preview index is not saved, only the
    /// Select methods write PlayerPrefs.
    /// </summary>
    public void ScrollUpSlot01(){
            columnNumberSlot01 ++;
            if(columnNumberSlot01 > 3){
                columnNumberSlot01 = 0;
            }
            m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }

    /// <summary>
    /// Steps backward instead, wrapping 0 to 3.
    /// </summary>
    public void ScrollDownSlot01(){
            columnNumberSlot01 --;
            if(columnNumberSlot01 < 0){
                columnNumberSlot01 = 3;
            }
            m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }

    public void ScrollUpSlot02(){
            columnNumberSlot02 ++;
            if(columnNumberSlot02 > 3){
                columnNumberSlot02 = 0;
            }
            m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }

    public void ScrollDownSlot02(){
            columnNumberSlot02 --;
            if(columnNumberSlot02 < 0){
                columnNumberSlot02 = 3;
            }
            m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }

    /// <summary>
    /// Red is the free option, so this only switches the highlight and saves index 0 under SLOT01.
    /// </summary>
    public void SelectRed() {
        selectRed.SetActive(true);
        selectGreen.SetActive(false);
        selectYellow.SetActive(false);
        selectPurple.SetActive(false);
        slot01selection = 0;
        PlayerPrefs.SetInt("SLOT01", slot01selection);
        m_audioSource.clip = select; 
        m_audioSource.PlayOneShot(select);
    }

    public void SelectGreen() {
        // Ownership is read from PlayerPrefs, where a missing key gives 0, so the first press buys
        // for 50 and later presses only re-equip. There is no balance check here: Update keeps the
        // button non-interactable while coin is under 50 and the scope is unowned. Buying plays
        // both the buy and the select clip.
        if(PlayerPrefs.GetInt("GREENSCOPE") == 0){
            buyCoin = 50;
            stats.BuyShop();
            m_audioSource.clip = buy; 
            m_audioSource.PlayOneShot(buy);
        }
        selectRed.SetActive(false);
        selectGreen.SetActive(true);
        selectYellow.SetActive(false);
        selectPurple.SetActive(false);
        // Marking it owned and saving at once makes the next press skip the purchase branch.
        green = 1;
        PlayerPrefs.SetInt("GREENSCOPE", green);
        coinGreen.SetActive(false);
        slot01selection = 1;
        PlayerPrefs.SetInt("SLOT01", slot01selection);
        // Assigning clip is overwritten each time, but PlayOneShot plays the clip passed to it
        // either way.
        m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);

    }

    public void SelectYellow() {
        if(PlayerPrefs.GetInt("YELLOWSCOPE") == 0){
            buyCoin = 50;
            stats.BuyShop();
            m_audioSource.clip = buy; 
            m_audioSource.PlayOneShot(buy);
        }
        selectRed.SetActive(false);
        selectGreen.SetActive(false);
        selectYellow.SetActive(true);
        selectPurple.SetActive(false);
        yellow = 1;
        PlayerPrefs.SetInt("YELLOWSCOPE", yellow);
        coinYellow.SetActive(false);
        slot01selection = 2;
        PlayerPrefs.SetInt("SLOT01", slot01selection);
        m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }

     public void SelectPurple() {
        if(PlayerPrefs.GetInt("PURPLESCOPE") == 0){
            buyCoin = 50;
            stats.BuyShop();
            m_audioSource.clip = buy; 
            m_audioSource.PlayOneShot(buy);
        }
        selectRed.SetActive(false);
        selectGreen.SetActive(false);
        selectYellow.SetActive(false);
        selectPurple.SetActive(true);
        purple = 1;
        PlayerPrefs.SetInt("PURPLESCOPE", purple);
        coinPurple.SetActive(false);
        slot01selection = 3;
        PlayerPrefs.SetInt("SLOT01", slot01selection);
        m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }

    /// <summary>
    /// Spike01 is free, like red in slot 1.
    /// </summary>
    public void SelectSpike01() {
        selectSpike01.SetActive(true);
        selectSpike02.SetActive(false);
        selectSpike03.SetActive(false);
        selectSpike04.SetActive(false);
        slot02selection = 0;
        PlayerPrefs.SetInt("SLOT02", slot02selection);
        m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }

    public void SelectSpike02() {
        // Same purchase pattern as the scopes with price 160; SelectSpike03 and SelectSpike04 use
        // 320 and 480, matching the thresholds in Update.
        if(PlayerPrefs.GetInt("SPIKE02") == 0){
            buyCoin = 160;
            stats.BuyShop();
            m_audioSource.clip = buy; 
            m_audioSource.PlayOneShot(buy);
        }
        selectSpike01.SetActive(false);
        selectSpike02.SetActive(true);
        selectSpike03.SetActive(false);
        selectSpike04.SetActive(false);
        spike02Int = 1;
        PlayerPrefs.SetInt("SPIKE02", spike02Int);
        coinSpike02.SetActive(false);
        slot02selection = 1;
        PlayerPrefs.SetInt("SLOT02", slot02selection);
        m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }

    public void SelectSpike03() {
        if(PlayerPrefs.GetInt("SPIKE03") == 0){
            buyCoin = 320;
            stats.BuyShop();
            m_audioSource.clip = buy; 
            m_audioSource.PlayOneShot(buy);
        }
        selectSpike01.SetActive(false);
        selectSpike02.SetActive(false);
        selectSpike03.SetActive(true);
        selectSpike04.SetActive(false);
        spike03Int = 1;
        PlayerPrefs.SetInt("SPIKE03", spike03Int);
        coinSpike03.SetActive(false);
        slot02selection = 2;
        PlayerPrefs.SetInt("SLOT02", slot02selection);
        m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }

    public void SelectSpike04() {
         if(PlayerPrefs.GetInt("SPIKE04") == 0){
            buyCoin = 480;
            stats.BuyShop();
            m_audioSource.clip = buy; 
            m_audioSource.PlayOneShot(buy);
        }
        selectSpike01.SetActive(false);
        selectSpike02.SetActive(false);
        selectSpike03.SetActive(false);
        selectSpike04.SetActive(true);
        spike04Int = 1;
        PlayerPrefs.SetInt("SPIKE04", spike04Int);
        coinSpike04.SetActive(false);
        slot02selection = 3;
        PlayerPrefs.SetInt("SLOT02", slot02selection);
        m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }

    /// <summary>
    /// Clears only in-memory fields: PlayerPrefs, the column indices and the highlight and coin
    /// objects stay as they are. coin is overwritten from stats.coin on the next Update, and the
    /// Select methods read ownership from PlayerPrefs, so a still-saved item is not charged again
    /// even though its flag here is 0.
    /// </summary>
    public void ResetShop() {
        coin = 0;
        green = 0;
        yellow = 0;
        purple = 0;
        spike02Int = 0;
        spike03Int = 0;
        spike04Int = 0;
        slot01selection = 0;
        slot02selection = 0;
    }


}
