using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Stats : MonoBehaviour
{
    private GameObject play;	
	private Shop shop;
    private GameObject cashOutButton;
    private GameObject watchAdButton;
    private GameObject tutorialButton01;
    private GameObject tutorialButton02;
    private GameObject tutorialButton03;

    private coinWait coinWait;
    private AbilitiesSelection abilities;
    private AddAbilitySlot addAbility;
    private highscore highscore;
    private GameObject fastForwardButton;

	private Main mainscript;

    public AudioClip c01;
    public AudioClip c02;
    public AudioClip c03;
    public AudioClip c04;
    public AudioClip collect_01;
    public AudioClip collect_02;
    public AudioClip collect_03;
    public AudioClip menuSelect;

    private menuscript menu;
    [HideInInspector]
    public bool coinLerp;
    [HideInInspector]
    public bool coinLerping;
    [HideInInspector]
    public int coin;
    private int coinDisplay;
    /// <summary>
    /// The coin value shown on screen. It matches coin except during a cash-out count-up, when it
    /// trails behind and climbs one step per tick.
    /// </summary>
    private int oldcoin;
    private AudioSource m_audioSource;
    private Text cashOutDisplay;
    private Text stattext;
    private float timer;
    /// <summary>
    /// Seconds between one-coin steps of the count-up. Update resets it every frame from the two
    /// ticker flags.
    /// </summary>
    private float tickSpeed = 0.1f;
    private int rand;
    private bool fastTicker;
    private bool extraFastTicker;

    /// <summary>
    /// Tutorial stage: 0 keeps the hints hidden while tutTimer runs, 1 makes Update show hint 02
    /// every frame, and 2 ends that. It is saved under TUTORIAL01.
    /// </summary>
    private int hasRemovedTutorial01;
    /// <summary>
    /// Becomes 1 once hint 03 is dismissed, which stops Update from showing it again.
    /// </summary>
    private int hasRemovedTutorial03;
    private float tutTimer;

    /// <summary>
    /// Looks up scene objects by their exact names, and GameObject.Find only returns active
    /// objects. It then loads the saved coin count and both tutorial states from PlayerPrefs, which
    /// default to 0 when a key is missing.
    /// </summary>
    private void Awake()
    {
        shop = GameObject.Find("Shop").GetComponent<Shop>();
        highscore = GameObject.Find("highscoretracker").GetComponent<highscore>();
        coinWait = GameObject.Find("MENU").GetComponent<coinWait>();
        menu = GameObject.Find("MENU").GetComponent<menuscript>();
        stattext = GameObject.Find("coinAmount").GetComponent<Text>();
        cashOutDisplay = GameObject.Find("cashOutCoinText").GetComponent<Text>();

        play = GameObject.Find("playbutton");
        cashOutButton = GameObject.Find("addCoin");
        watchAdButton = GameObject.Find("WatchAd");
        tutorialButton01 = GameObject.Find("TutorialCashOut");
        tutorialButton02 = GameObject.Find("TutorialCashOut02");
        tutorialButton03 = GameObject.Find("Tutorial03Shop");
        fastForwardButton = GameObject.Find("fastForward");

        m_audioSource = GetComponent<AudioSource>();

        coin = PlayerPrefs.GetInt("COIN", 0);
        hasRemovedTutorial01 = PlayerPrefs.GetInt("TUTORIAL01", 0);
        hasRemovedTutorial03 = PlayerPrefs.GetInt("TUTORIAL03", 0);
    }

    /// <summary>
    /// Start runs after every Awake, so these buttons begin hidden. From then on, Update decides
    /// each frame which ones to show again.
    /// </summary>
    private void Start()
    {
        watchAdButton.SetActive(false);
        tutorialButton03.SetActive(false);
        tutorialButton01.SetActive(false);
        tutorialButton02.SetActive(false);
    }

	void Update ()
	{
        if (hasRemovedTutorial01 == 0)
        {
            tutTimer += Time.deltaTime;
            fastForwardButton.SetActive(false);
            tutorialButton03.SetActive(false);
        }

        // Moves to stage 1 only when, in the same frame, the clock is active, the cash-out button
        // is visible, more than 3 seconds have passed in stage 0, and playCounter is above 1.
        if(coinWait.clock.activeSelf && (hasRemovedTutorial01 == 0) && cashOutButton.activeSelf && tutTimer > 3f && menu.playCounter > 1)
        {
            hasRemovedTutorial01 = 1;
            PlayerPrefs.SetInt("TUTORIAL01", hasRemovedTutorial01);
            tutTimer = 0f;
        }

        // In stage 1, hint 02 is switched back on every frame, so hiding it alone does not last.
        // The dismiss methods move the stage to 2.
        if(hasRemovedTutorial01 == 1)
        {
            tutorialButton02.SetActive(true);
        }

        if(hasRemovedTutorial01 == 0)
        {
            tutorialButton01.SetActive(false);
            tutorialButton02.SetActive(false);
            tutorialButton03.SetActive(false);
        }
        

        // Runs after the hides above, so in stage 0 with 40 or more coins, hint 03 still ends up
        // visible this frame. 40 is also the price in BuyFirstSlot.
        if(coin >= 40 && hasRemovedTutorial03 == 0)
        {
            tutorialButton03.SetActive(true);
        }

        // These references are refreshed only while prePlayMenu exists. Reset and buyAbilites use
        // whatever was found last.
        if (GameObject.Find("prePlayMenu") != null)
        {
            abilities = GameObject.Find("prePlayMenu").GetComponent<AbilitiesSelection>();
            addAbility = GameObject.Find("prePlayMenu").GetComponent<AddAbilitySlot>();
        }

        if(GameObject.Find("menu_2") == null)
        {
            watchAdButton.SetActive(false);
        }

        if (!coinWait.clock.activeSelf)
        {
            watchAdButton.SetActive(false);
        }

        // The tick is 0.1 s normally and 0.05 s with fastTicker. extraFastTicker is checked
        // afterwards, so its 0.025 s wins when both are set.
        if(fastTicker == true)
        {
            tickSpeed = 0.05f;
        }
        else
        {
            tickSpeed = 0.1f;
        }

        if(extraFastTicker == true)
        {
            tickSpeed = 0.025f;
        }

        // Without a lerp, the text follows coin directly and oldcoin keeps pace. While coinLerp is
        // true but coinLerping is still false, during the 2 s wait in CoinLerp, neither branch
        // runs and the text stays frozen.
        if (coinLerp == false)
        {
            stattext.text = coin.ToString();
            oldcoin = coin;
        }
        else if (coinLerping == true)
        {
            // Each elapsed tick adds one to the shown value. For example, a 30-coin reward at 0.1
            // s per tick takes about 3 s to count up.
            timer += Time.deltaTime;
            stattext.text = oldcoin.ToString();
            if (timer > tickSpeed)
            {
                oldcoin++;
                timer = 0.0f;
                // The integer form of Range excludes the maximum, so rand is 1 to 4 and each value
                // picks one clip.
                rand = UnityEngine.Random.Range(1, 5);
                if(rand == 1)
                {
                    m_audioSource.PlayOneShot(c01);
                }
                if (rand == 2)
                {
                    m_audioSource.PlayOneShot(c02);
                }
                if (rand == 3)
                {
                    m_audioSource.PlayOneShot(c03);
                }
                if (rand == 4)
                {
                    m_audioSource.PlayOneShot(c04);
                }
            }

            // When the shown value reaches coin, the count-up ends: both flags and both ticker
            // speeds are cleared and the play button is restored.
            if (oldcoin == coin)
            {
                coinLerping = false;
                coinLerp = false;
                play.SetActive(true);
                fastTicker = false;
                extraFastTicker = false;
            }
        }
        // A firstgame value of 0 hides cash-out. Otherwise the button shows the pending reward
        // multiCoin / timeCoin using integer division, so 250 / 10 shows 25.
        if (PlayerPrefs.GetInt("firstgame") == 0)
        {
            cashOutButton.SetActive(false);
        }
        else
        {
            cashOutButton.SetActive(true);
            coinDisplay = menu.multiCoin / menu.timeCoin;
            cashOutDisplay.text = coinDisplay.ToString();
        }		
	}

    /// <summary>
    /// Adds one coin and saves it immediately.
    /// </summary>
    public void RandomCoin()
    {
        m_audioSource.PlayOneShot(c01);
        coin++;
        PlayerPrefs.SetInt("COIN", coin);
    }

	/// <summary>
	/// Clears every saved progress key and copies the zeros into live components. addAbility and
	/// abilities must already have been found by Update, and Main is updated only if it is present
	/// in the scene.
	/// </summary>
	public void Reset ()
	{
        PlayerPrefs.SetInt("firstgame", 0);
        PlayerPrefs.SetInt("MULTI", 0);
        PlayerPrefs.SetInt("COIN", 0);
        PlayerPrefs.SetInt("GREENSCOPE", 0);
        PlayerPrefs.SetInt("YELLOWSCOPE", 0);
        PlayerPrefs.SetInt("PURPLESCOPE", 0);
        PlayerPrefs.SetInt("SPIKE02", 0);
        PlayerPrefs.SetInt("SPIKE03", 0);
        PlayerPrefs.SetInt("SPIKE04", 0);
        PlayerPrefs.SetInt("SLOT01", 0);
        PlayerPrefs.SetInt("SLOT02", 0);
        PlayerPrefs.SetInt("ABILITYSLOT", 0);
        addAbility.hasBoughtFirstSlot = 0;
        PlayerPrefs.SetInt("MAXABILITIES", 0);
        abilities.maxNumberAbilities = 0;
        coin = 0;
        highscore.one = true;
        PlayerPrefs.SetInt("TUTORIAL01", 0);
        hasRemovedTutorial01 = 0;
        PlayerPrefs.SetInt("TUTORIAL03", 0);
        hasRemovedTutorial03 = 0;
        PlayerPrefs.SetInt("TUTORIALMAIN", 0);
        if (GameObject.Find("Main") != null)
        {
            mainscript = GameObject.Find("Main").GetComponent<Main>();
            mainscript.tutorialMain = 0;
        }
    }

    /// <summary>
    /// Takes the current totalPrice from coin and saves. ResetTotalPrice zeroes the price one
    /// second later, and the sound plays only when the price was at least 1.
    /// </summary>
    public void buyAbilites()
    {
        coin -= abilities.totalPrice;
        PlayerPrefs.SetInt("COIN", coin);
        StartCoroutine("ResetTotalPrice");
        if(abilities.totalPrice >= 1)
        {
            m_audioSource.PlayOneShot(c04);
        }
    }

    /// <summary>
    /// Clears the saved multiplier and firstgame, hides play, and starts the count-up. The reward
    /// band picks the sound: under 10 plays collect_03, 10 to 49 plays collect_01, 50 to 99 plays
    /// collect_02 with the fast ticker, and 100 or more plays collect_02 with the extra-fast
    /// ticker. For example, 60 coins gives 0.05 s ticks, about 3 s in total.
    /// </summary>
    public void cashOut()
    {
        PlayerPrefs.SetInt("MULTI", 0);
        PlayerPrefs.SetInt("firstgame", 0); 
        play.SetActive(false);
        coinLerp = true;
        StartCoroutine("CoinLerp");
        if (menu.multiCoin / menu.timeCoin < 10)
        {
            m_audioSource.PlayOneShot(collect_03);
        }
        if (menu.multiCoin / menu.timeCoin < 50 && menu.multiCoin / menu.timeCoin >= 10)
        {
            m_audioSource.PlayOneShot(collect_01);
        }
        if (menu.multiCoin / menu.timeCoin >= 50 && menu.multiCoin / menu.timeCoin < 100)
        {
            m_audioSource.PlayOneShot(collect_02);
            fastTicker = true;
        }
        if (menu.multiCoin / menu.timeCoin >= 100)
        {
            m_audioSource.PlayOneShot(collect_02);
            extraFastTicker = true;
        }
    }

    public void BuyShop()
    {
        coin -= shop.buyCoin;
        PlayerPrefs.SetInt("COIN", coin);      
    }

    /// <summary>
    /// Slot prices are fixed: 40, 180 and 420 for the first, second and third slots.
    /// </summary>
    public void BuyFirstSlot()
    {
        coin -= 40;
        PlayerPrefs.SetInt("COIN", coin);
    }

    public void BuySecondSlot()
    {
        coin -= 180;
        PlayerPrefs.SetInt("COIN", coin);
    }

    public void BuyThirdSlot()
    {
        coin -= 420;
        PlayerPrefs.SetInt("COIN", coin);
    }

    /// <summary>
    /// The reward is added to coin and saved at once, while the screen stays on oldcoin. After 2 s,
    /// coinLerping lets Update count the display up to the new total.
    /// </summary>
    IEnumerator CoinLerp()
    {
        coin += (menu.multiCoin / menu.timeCoin);
        PlayerPrefs.SetInt("COIN", coin);
        yield return new WaitForSeconds(2);
        coinLerping = true;
    }

    /// <summary>
    /// totalPrice keeps its bought value for one second before returning to zero.
    /// </summary>
    IEnumerator ResetTotalPrice()
    {
        yield return new WaitForSeconds(1);
        abilities.totalPrice = 0;
    }

    /// <summary>
    /// Only reveals the watch-ad button. Update hides it again whenever the clock is inactive or
    /// menu_2 is missing.
    /// </summary>
    public void fastForward()
    {
        watchAdButton.SetActive(true);
        m_audioSource.PlayOneShot(menuSelect);
    }

    public void ShowAdReward()
    {
        // When no ad is ready, nothing is shown and the callback never runs.
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions()
            {
                resultCallback = HandleAdResult
            });
        }
    }

    void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished video grants 100 skipTime, resets TimesLaunched and hides the
            // button. Skipped and failed results only log.
            case ShowResult.Finished:
                Debug.Log("video compelete");
                coinWait.skipTime += 100;
                PlayerPrefs.SetInt("TimesLaunched", 0);
                watchAdButton.SetActive(false);
                break;
            case ShowResult.Skipped:
                Debug.Log("ad skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Failed launch ?INTERNET?");
                break;
        }
    }

    public void DismissTutorialMessage01()
    {
        tutorialButton02.SetActive(false);
        tutorialButton01.SetActive(false);
        // Stage 2 is saved, so the first pair of hints stays gone on later launches.
        hasRemovedTutorial01 = 2;
        PlayerPrefs.SetInt("TUTORIAL01", hasRemovedTutorial01);
    }

    public void DismissTutorialMessage02()
    {
        tutorialButton02.SetActive(false);
        // Swaps the second hint for the first. The state moves past 1, so Update no longer turns
        // hint 02 back on; dismissing hint 01 saves the end of the hints.
        tutorialButton01.SetActive(true);
        hasRemovedTutorial01 = 2;
    }

    public void DismissTutorialMessage03()
    {
        tutorialButton03.SetActive(false);
        // Saved at once, so hint 03 stays hidden on later launches.
        hasRemovedTutorial03 = 1;
        PlayerPrefs.SetInt("TUTORIAL03", hasRemovedTutorial03);
    }
}
