/*
 * Runs the main menu and survives scene loads. It switches between the main, pre-play and shop
 * panels, toggles global audio, and starts a game with a short delay before loading Scene_Main.
 * Each frame it derives timeCoin from the saved best time, and multiCoin plus a label from the
 * saved MULTI setting. It also compares the current run from the highscore object with the saved
 * best, starting SetScore to record and show a new best. ColourLerp reads newHighScore from here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class menuscript : MonoBehaviour
{
    //Gameobjects
    private highscore highscore;

    ColourLerp colorlerp;

    GameObject canvas;

    [HideInInspector]
    public GameObject mainMenu;
    [HideInInspector]
    public GameObject prePlayMenu;
    GameObject playButton;

    [HideInInspector]
    public GameObject shopButton;
    GameObject shop;
    GameObject backgroundImage;

    [Header("...............................Menu Highscores........................")]
    [HideInInspector]public Text score;
    [HideInInspector]public Text time;
    /// <summary>
    /// Static, so it is shared by every instance and outlives scene loads; Awake uses it to make
    /// only the first instance persistent.
    /// </summary>
    private static bool created = false;

    [Header("...................................Audio........................")]
    public AudioClip menuClick;
    [HideInInspector]public AudioSource m_audioSource;
    [HideInInspector] public bool soundPlayed;
    GameObject soundOn;
    GameObject mute;

    //Saved TimeSettings
    [HideInInspector] public int MaxSeconds;
    /// <summary>
    /// Together with MaxSeconds, this holds the best time in memory. Both are loaded from
    /// BESTSECONDS and BESTMINUTES in Awake and written back alongside those keys.
    /// </summary>
    [HideInInspector] public int MaxMinutes;

    //If playing
    [HideInInspector]public bool playing;

    //NewHighScore
    [HideInInspector] public bool newHighScore;
    /// <summary>
    /// Counts up while a new high score is flagged and no menu_2 object exists; after four seconds
    /// the flag is cleared.
    /// </summary>
    float highScoreTimer;

    [Header("...................................CoinforCashout........................")]
    [HideInInspector] public int multiCoin;
    [HideInInspector] public int timeCoin;
    [HideInInspector] public int playCounter;

    // Start is called before the first frame update
    void Start()
    {
        // Objects are found by name, and GameObject.Find skips inactive objects. That is why the
        // pre-play menu and shop must be active when Start runs and are only hidden afterwards.
        mainMenu = GameObject.Find("MainMenu");
        prePlayMenu = GameObject.Find("prePlayMenu");
        backgroundImage = GameObject.Find("Backgroundimage");
        playButton = GameObject.Find("playbutton (1)");

        shopButton = GameObject.Find("shopButton");
        shop = GameObject.Find("Shop");

        highscore = GameObject.Find("highscoretracker").GetComponent<highscore>();
        time = GameObject.Find("Time").GetComponent<Text>();
        score = GameObject.Find("Score").GetComponent<Text>();
        canvas = GameObject.Find("Canvas");
        m_audioSource = GetComponent<AudioSource>();
        soundOn = GameObject.Find("AudioOn");
        mute = GameObject.Find("Mute");

        // Only the mute button starts visible; Mute and unMute swap the two.
        soundOn.SetActive(false);

        newHighScore = false;

        prePlayMenu.SetActive(false);
        shop.SetActive(false);



    }

    /// <summary>
    /// Awake runs before Start. The first instance marks itself persistent. When a later load
    /// brings in another copy, more than one instance exists, so the new copy destroys itself and
    /// the original keeps its references and state.
    /// </summary>
    void Awake()
    {

        if (created == false)
        {
            DontDestroyOnLoad(gameObject);
            created = true;
        }

        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }


        // A missing key reads as 0, so a player with no saved best starts with 0 minutes and 0
        // seconds.
        MaxSeconds = PlayerPrefs.GetInt("BESTSECONDS", 0); 
        MaxMinutes = PlayerPrefs.GetInt("BESTMINUTES", 0);
    }

    /// <summary>
    /// Waits one second, then, if a Main object exists and reports a win, flags a new high score.
    /// It saves the current run's minutes and seconds as the best and writes them to the time
    /// label. Update starts a separate instance on each frame its conditions hold, and each
    /// instance makes this check after its own wait.
    /// </summary>
    IEnumerator SetScore()
    {
        yield return new WaitForSeconds(1f);

        if (GameObject.Find("Main") != null)
        {
            if (GameObject.Find("Main").GetComponent<Main>().win)
            {
                print("setnew");
                newHighScore = true;
                MaxSeconds = highscore.Tseconds;
                PlayerPrefs.SetInt("BESTSECONDS", MaxSeconds);
                MaxMinutes = highscore.Tminute;
                PlayerPrefs.SetInt("BESTMINUTES", MaxMinutes);

                // The four checks split on minutes being zero or not and seconds below 10 or not,
                // padding seconds to two digits. For example, 7 seconds gives 0:07, 45 gives 0:45,
                // 1 minute 5 gives 1:05, and 2 minutes 30 gives 2:30.
                if (PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) < 10 && PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) == 0)
                {
                    time.text = "0:0" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds).ToString();
                }

                if (PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) > 9 && PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) == 0)
                {
                    time.text = "0:" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds).ToString();
                }

                if (PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) > 0 && PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) < 10)
                {
                    time.text = PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute).ToString() + ":0" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds);
                }

                if (PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) > 0 && PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) > 9)
                {
                    time.text = PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute).ToString() + ":" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds);
                }

                StopCoroutine("SetScore");
            }
        }
    }

    void Update()
    {

        //.....................BONUS COIN SET UP (for every 20 seconds in previous game add one additional coin)

        if(PlayerPrefs.GetInt("BESTSECONDS") < 20)
        {
            // Bonus of one coin per 20 seconds of best time, e.g. 45 seconds gives 45/20 = 2.
            timeCoin = 1;
        }
        
        // Checked after the under-20 case, so 20 to 59 seconds with no minutes overwrite it: 20 to
        // 39 gives 1 and 40 to 59 gives 2.
        if(MaxMinutes == 0 && PlayerPrefs.GetInt("BESTSECONDS") >= 20)
        {
            timeCoin = PlayerPrefs.GetInt("BESTSECONDS") / 20;
        }
        
        // Checked last, so a best of a minute or more gives 4 whatever the seconds are.
        if(MaxMinutes > 0)
        {
            timeCoin = 4;
        }

        // While the menu scene's menu_2 object exists and play has not been pressed, the canvas is
        // switched back on, since LetsPlay turns it off before loading the game. The background is
        // found again because the previous scene's object is gone after a load.
        if (GameObject.Find("menu_2") != null && !playing)
        {
            backgroundImage = GameObject.Find("Backgroundimage");
            canvas.SetActive(true);

            // With neither the shop nor the pre-play menu open, the shop button is shown.
            if(shop.activeSelf || prePlayMenu.activeSelf)
            {
             
            }
            else
            {
                shopButton.SetActive(true);
            }
            

        }

        // Outside the menu scene, the high-score flag that drives ColourLerp's text pulse clears
        // itself after about four seconds.
        if (GameObject.Find("menu_2") == null && newHighScore)
        {
            highScoreTimer += Time.deltaTime;

            if(highScoreTimer > 4f)
            {
                newHighScore = false;
                highScoreTimer = 0f;
            }
        }

        // While firstgame reads 0, the current run's time is copied into the best and shown every
        // frame, with no comparison and no win check.
        if(PlayerPrefs.GetInt("firstgame") == 0)
        {
            MaxSeconds = highscore.Tseconds;
            PlayerPrefs.SetInt("BESTSECONDS", MaxSeconds);
            MaxMinutes = highscore.Tminute;
            PlayerPrefs.SetInt("BESTMINUTES", MaxMinutes);

            // A zero-second run clears the label, and the first format check also needs seconds
            // above 0. So 0:00 stays empty, while whole minutes still show as m:00.
            if(highscore.Tseconds == 0)
            {
                time.text = string.Empty;
            }

            if (PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) < 10 && PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) == 0 && PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) > 0)
            {
                time.text = "0:0" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds).ToString();
            }

            if (PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) > 9 && PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) == 0)
            {
                time.text = "0:" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds).ToString();
            }

            if (PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) > 0 && PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) < 10)
            {
                time.text = PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute).ToString() + ":0" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds);
            }

            if (PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) > 0 && PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) > 9)
            {
                time.text = PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute).ToString() + ":" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds);
            }
        }
        else
        {
          

            // Each check starts SetScore when the saved best is greater than the current run in
            // some mix of seconds, minutes and highscore.maintimer; SetScore then records the run
            // only if Main reports a win.
            if (MaxSeconds > highscore.Tseconds && MaxMinutes > highscore.Tminute)
            {
                StartCoroutine("SetScore");
            }

            // For example, a saved best of 0:45 and a current run of 30 seconds, 0 minutes, with
            // maintimer under 60, matches here.
            if(MaxSeconds > highscore.Tseconds && MaxMinutes == 0 && highscore.maintimer < 60f)
            {
                StartCoroutine("SetScore");
            }

            if (MaxSeconds <= highscore.Tseconds && MaxMinutes > highscore.Tminute)
            {
                StartCoroutine("SetScore");
            }

            if(MaxSeconds <= highscore.Tseconds && MaxMinutes > highscore.Tminute && highscore.maintimer > 60f)
            {
                StartCoroutine("SetScore");
            }

            if(highscore.maintimer > 60f && highscore.Tseconds < MaxSeconds && highscore.Tminute <= MaxMinutes)
            {
                StartCoroutine("SetScore");
            }

        }


        // Only 0 and 2 to 30 are matched. A value of 1, or anything above 30, leaves the label and
        // multiCoin as an earlier frame set them. A missing key reads as 0, which blanks the
        // label.
        if (highscore != null)
        {
            if (PlayerPrefs.GetInt("MULTI") == 0)
            {
                score.text = string.Empty;
                multiCoin = 0;
            }

            if (PlayerPrefs.GetInt("MULTI") == 2)
            {
                score.text = "DOUBLE";
                multiCoin = 5;
            }

            if (PlayerPrefs.GetInt("MULTI") == 3)
            {
                score.text = "TRIPLE";
                multiCoin = 6;
            }

            if (PlayerPrefs.GetInt("MULTI") == 4)
            {
                score.text = "QUAD";
                multiCoin = 7;
            }

            if (PlayerPrefs.GetInt("MULTI") == 5)
            {
                score.text = "PENTA";
                multiCoin = 8;
            }

            if (PlayerPrefs.GetInt("MULTI") == 6)
            {
                score.text = "HEX";
                multiCoin = 9;
            }

            if (PlayerPrefs.GetInt("MULTI") == 7)
            {
                score.text = "SEPTA";
                multiCoin = 10;
            }

            if (PlayerPrefs.GetInt("MULTI") == 8)
            {
                score.text = "OCTA";
                multiCoin = 14;
            }

            if (PlayerPrefs.GetInt("MULTI") == 9)
            {
                score.text = "NOVA";
                multiCoin = 18;
            }

            if (PlayerPrefs.GetInt("MULTI") == 10)
            {
                score.text = "DECA";
                multiCoin = 25;
            }

            if (PlayerPrefs.GetInt("MULTI") == 11)
            {
                score.text = "Eleven";
                multiCoin = 30;
            }

            if (PlayerPrefs.GetInt("MULTI") == 12)
            {
                score.text = "Twelve";
                multiCoin = 40;
            }

            if (PlayerPrefs.GetInt("MULTI") == 13)
            {
                score.text = "Thirteen";
                multiCoin = 60;
            }

            if (PlayerPrefs.GetInt("MULTI") == 14)
            {
                score.text = "Fourteen";
                multiCoin = 85;
            }

            if (PlayerPrefs.GetInt("MULTI") == 15)
            {
                score.text = "Fifteen";
                multiCoin = 100;
            }

            if (PlayerPrefs.GetInt("MULTI") == 16)
            {
                score.text = "Sixteen";
                multiCoin = 130;
            }

            if (PlayerPrefs.GetInt("MULTI") == 17)
            {
                score.text = "Seventeen";
                multiCoin = 165;
            }

            if (PlayerPrefs.GetInt("MULTI") == 18)
            {
                score.text = "Eighteen";
                multiCoin = 200;
            }

            if (PlayerPrefs.GetInt("MULTI") == 19)
            {
                score.text = "Nineteen";
                multiCoin = 250;
            }

            if (PlayerPrefs.GetInt("MULTI") == 20)
            {
                score.text = "Twenty";
                multiCoin = 300;
            }

            if (PlayerPrefs.GetInt("MULTI") == 21)
            {
                score.text = "Twenty One";
                multiCoin = 350;
            }

            if (PlayerPrefs.GetInt("MULTI") == 22)
            {
                score.text = "Twenty Two";
                multiCoin = 400;
            }

            if (PlayerPrefs.GetInt("MULTI") == 23)
            {
                score.text = "Twenty Three";
                multiCoin = 450;
            }

            if (PlayerPrefs.GetInt("MULTI") == 24)
            {
                score.text = "Twenty Four";
                multiCoin = 500;
            }

            if (PlayerPrefs.GetInt("MULTI") == 25)
            {
                score.text = "Twenty Five";
                multiCoin = 500;
            }

            if (PlayerPrefs.GetInt("MULTI") == 26)
            {
                score.text = "Twenty Six";
                multiCoin = 600;
            }

            if (PlayerPrefs.GetInt("MULTI") == 27)
            {
                score.text = "Twenty Seven";
                multiCoin = 700;
            }

            if (PlayerPrefs.GetInt("MULTI") == 28)
            {
                score.text = "Twenty Eight";
                multiCoin = 800;
            }

            if (PlayerPrefs.GetInt("MULTI") == 29)
            {
                score.text = "Twenty Nine";
                multiCoin = 900;
            }

            if (PlayerPrefs.GetInt("MULTI") == 30)
            {
                score.text = "Thirty";
                multiCoin = 1000;
            }
        }
    }

    //Play Sound
    public void Mute()
    {
        // AudioListener.pause pauses sound for the whole game rather than one source; swapping the
        // two buttons shows which action is available next.
        soundOn.SetActive(true);
        mute.SetActive(false);
        AudioListener.pause = true;
       
        m_audioSource.PlayOneShot(menuClick);
    }

    public void unMute()
    {
        soundOn.SetActive(false);
        mute.SetActive(true);
        AudioListener.pause = false;
       
        m_audioSource.PlayOneShot(menuClick);
    }

    /// <summary>
    /// Setting playing stops Update from turning the canvas back on while LetsPlay hides it; the
    /// scene switch comes at the end of LetsPlay, about 1.75 seconds later.
    /// </summary>
    public void play()
    {
        playing = true;
        StartCoroutine("LetsPlay");

        backgroundImage.GetComponent<BackgroundMenu>().backgroundFade = false;

        m_audioSource.PlayOneShot(menuClick);

        playCounter += 1;
    }

    /// <summary>
    /// prePlay and back mirror each other, as do Shop and ShopBack. Each hides one panel, shows
    /// another and sets the shop button, so the button is hidden while the pre-play panel or shop
    /// is open.
    /// </summary>
    public void prePlay()
    {
        mainMenu.SetActive(false);
        prePlayMenu.SetActive(true);
        shopButton.SetActive(false);
        m_audioSource.PlayOneShot(menuClick);
    }

    public void back()
    {
        mainMenu.SetActive(true);
        prePlayMenu.SetActive(false);
        shopButton.SetActive(true);
        m_audioSource.PlayOneShot(menuClick);
    }

    public void Shop()
    {
        shopButton.SetActive(false);
        shop.SetActive(true);
        mainMenu.SetActive(false);
        m_audioSource.PlayOneShot(menuClick);
    }

    public void ShopBack()
    {
        shop.SetActive(false);
        mainMenu.SetActive(true);
        shopButton.SetActive(true);
        m_audioSource.PlayOneShot(menuClick);
    }

    

    /// <summary>
    /// The background colour gets just one Lerp step toward its first colour, because this line is
    /// not repeated. The play button is hidden for 0.75 seconds and then the menus are hidden. One
    /// second later the canvas is turned off and Scene_Main loads.
    /// </summary>
    IEnumerator LetsPlay()
    {
        playButton.SetActive(false);

        backgroundImage.GetComponent<BackgroundMenu>().sprite.color = Color.Lerp(backgroundImage.GetComponent<BackgroundMenu>().sprite.color, backgroundImage.GetComponent<BackgroundMenu>().first, Time.deltaTime);

        yield return new WaitForSeconds(0.75f);

        playButton.SetActive(true);

        mainMenu.SetActive(false);
        prePlayMenu.SetActive(false);

        yield return new WaitForSeconds(1f);

        canvas.SetActive(false);

        SceneManager.LoadScene("Scene_Main");
    }

}
