/*
 * Keeps a single surviving object across scenes. While a game scene runs and Main.win is false, it
 * counts elapsed time, writes it as m:ss into Main's time text, and follows the PinTipDeleter
 * multiplier. Each multiplier level above 1 sets one of the flags two to thirty, and each set flag
 * raises the saved MULTI record to its level when the record is lower. The flags are cleared
 * whenever Stats.coinLerp is true. The presence of a menu_2 object is how the code tells the menu
 * apart from a game.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
public class highscore : MonoBehaviour
{

    private Stats stats;
    /// <summary>
    /// Static, so it stays true across scene loads; only the first instance ever calls
    /// DontDestroyOnLoad.
    /// </summary>
    private static bool created = false;
    private Main mainscript;
    private PinTipDeleter deleter;
    [HideInInspector] public int Tseconds;
    [HideInInspector] public int Tminute;
    [HideInInspector] public float timer;
    /// <summary>
    /// maintimer keeps counting through each minute, unlike timer, which UpdateMinute resets.
    /// </summary>
    [HideInInspector] public float maintimer;
    [HideInInspector] public int multi;

    /// <summary>
    /// These thirty flags record which multiplier levels have been passed. Update sets them and
    /// clears them all while Stats.coinLerp is true.
    /// </summary>
    public bool one;
    public bool two;
    public bool three;
    public bool four;
    public bool five;
    public bool six;
    public bool seven;
    public bool eight;
    public bool nine;
    public bool ten;
    public bool eleven;
    public bool twelve;
    public bool thirteen;
    public bool fourteen;
    public bool fifteen;
    public bool sixteen;
    public bool seventeen;
    public bool eighteen;
    public bool nineteen;
    public bool twenty;
    public bool twentyOne;
    public bool twentyTwo;
    public bool twentyThree;
    public bool twentyFour;
    public bool twentyFive;
    public bool twentySix;
    public bool twentySeven;
    public bool twentyEight;
    public bool twentyNine;
    public bool thirty;














    void Awake()
    {//method instantiates this object in the game and also in the menu so that it loadas properly into a new scene, but then checks if has already been instantiated and deletes the instance in the game--going inbetween the two scenes. 
        if (!created)
        {
            DontDestroyOnLoad(gameObject);

            created = true;
        }
        // When an earlier surviving instance already exists, this one removes itself. Destroy
        // takes effect at the end of the frame, so the stats lookup below still runs.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        stats = GameObject.Find("StatsLoader").GetComponent<Stats>();

    }
    /// <summary>
    /// Rolls 60 seconds into a minute. Resetting timer to 0 drops whatever part of the frame went
    /// past 60 s.
    /// </summary>
    private void UpdateMinute()
    {
        Tminute++;
        timer = 0;

    }



    /// <summary>
    /// Runs in both the menu and the game because the object survives scene loads. Each step keys
    /// off whether menu_2, Main and PinTip can be found by name.
    /// </summary>
    void Update()
    {






        // mainscript is looked up only in a game scene. After Main is destroyed by a scene change,
        // Unity's null check on the old reference is true, so the time text is not written from
        // the menu.
        if (GameObject.Find("menu_2") == null)
        {
            mainscript = GameObject.Find("Main").GetComponent<Main>();

        }

        // Time advances only outside the menu and until Main.win becomes true, so a won game
        // freezes the clock at its final value.
        if ((GameObject.Find("menu_2") == null) && (GameObject.Find("Main").GetComponent<Main>().win == false))
        {

            maintimer += Time.deltaTime;
            timer += Time.deltaTime;
            // deleter is refreshed only while the clock runs. After a win it keeps the last PinTip
            // reference, and the flag block below keeps checking it until that object is
            // destroyed.
            deleter = GameObject.Find("PinTip").GetComponent<PinTipDeleter>();
            if (timer > 60f)
            {
                UpdateMinute();
            }
        }
        // The cast truncates, so a timer of 9.8 gives 9.
        Tseconds = (int)timer;


        if (mainscript != null)
        {


            // Formats m:ss with a leading zero below 10 seconds. For example, 0 minutes and 7
            // seconds shows 0:07, 0 and 42 shows 0:42, and 2 and 5 shows 2:05.
            if (Tseconds < 10 && Tminute == 0)
            {
                mainscript.time.GetComponent<Text>().text = "0:0" + Tseconds;
            }

            if (Tseconds > 9 && Tminute == 0)
            {
                mainscript.time.GetComponent<Text>().text = "0:" + Tseconds;
            }

            if (Tminute > 0 && Tseconds < 10)
            {
                mainscript.time.GetComponent<Text>().text = Tminute + ":0" + Tseconds;
            }
            if (Tminute > 0 && Tseconds > 9)
            {
                mainscript.time.GetComponent<Text>().text = Tminute + ":" + Tseconds;
            }
        }
        if (deleter != null)
        {





            // A multiplier below 1 sets one, and a multiplier of exactly 1 sets no flag.
            if (deleter.multiplier < 1)
            {
                one = true;
            }
            // Each later flag is set when multiplier exceeds its level minus one, so a multiplier
            // of 4 sets two, three and four but not five. Flags are only set here, never cleared,
            // so they hold the highest level reached since the last coinLerp reset.
            if (deleter.multiplier > 1)
            {
                two = true;
            }

            if (deleter.multiplier > 2)
            {
                three = true;
            }

            if (deleter.multiplier > 3)
            {
                four = true;
            }

            if (deleter.multiplier > 4)
            {
                five = true;
            }

            if (deleter.multiplier > 5)
            {
                six = true;
            }

            if (deleter.multiplier > 6)
            {
                seven = true;
            }

            if (deleter.multiplier > 7)
            {
                eight = true;
            }

            if (deleter.multiplier > 8)
            {
                nine = true;
            }

            if (deleter.multiplier > 9)
            {
                ten = true;
            }

            if (deleter.multiplier > 10)
            {
                eleven = true;
            }

            if (deleter.multiplier > 11)
            {
                twelve = true;
            }
            if (deleter.multiplier > 12)
            {
                thirteen = true;
            }
            if (deleter.multiplier > 13)
            {
                fourteen = true;
            }
            if (deleter.multiplier > 14)
            {
                fifteen = true;
            }
            if (deleter.multiplier > 15)
            {
                sixteen = true;
            }
            if (deleter.multiplier > 16)
            {
                seventeen = true;
            }
            if (deleter.multiplier > 17)
            {
                eighteen = true;
            }
            if (deleter.multiplier > 18)
            {
                nineteen = true;
            }
            if (deleter.multiplier > 19)
            {
                twenty = true;
            }
            if (deleter.multiplier > 20)
            {
                twentyOne = true;
            }
            if (deleter.multiplier > 21)
            {
                twentyTwo = true;
            }
            if (deleter.multiplier > 22)
            {
                twentyThree = true;
            }
            if (deleter.multiplier > 23)
            {
                twentyFour = true;
            }
            if (deleter.multiplier > 24)
            {
                twentyFive = true;
            }
            if (deleter.multiplier > 25)
            {
                twentySix = true;
            }
            if (deleter.multiplier > 26)
            {
                twentySeven = true;
            }
            if (deleter.multiplier > 27)
            {
                twentyEight = true;
            }
            if (deleter.multiplier > 28)
            {
                twentyNine = true;
            }
            if (deleter.multiplier > 29)
            {
                thirty = true;
            }







            // Each check writes only when the record is below its level plus one, and the checks
            // climb in order. With flags two to five set and a stored MULTI of 3, the writes go 3,
            // 4 and 5, ending at 5. A stored record above the highest set flag is left alone, and
            // the one flag never writes.
            if (two == true && PlayerPrefs.GetInt("MULTI") < 3)
            {
                PlayerPrefs.SetInt("MULTI", 2);
            }
            if (three == true && PlayerPrefs.GetInt("MULTI") < 4)
            {
                PlayerPrefs.SetInt("MULTI", 3);
            }
            if (four == true && PlayerPrefs.GetInt("MULTI") < 5)
            {
                PlayerPrefs.SetInt("MULTI", 4);
            }
            if (five == true && PlayerPrefs.GetInt("MULTI") < 6)
            {
                PlayerPrefs.SetInt("MULTI", 5);
            }
            if (six == true && PlayerPrefs.GetInt("MULTI") < 7)
            {
                PlayerPrefs.SetInt("MULTI", 6);
            }
            if (seven == true && PlayerPrefs.GetInt("MULTI") < 8)
            {
                PlayerPrefs.SetInt("MULTI", 7);
            }
            if (eight == true && PlayerPrefs.GetInt("MULTI") < 9)
            {
                PlayerPrefs.SetInt("MULTI", 8);
            }
            if (nine == true && PlayerPrefs.GetInt("MULTI") < 10)
            {
                PlayerPrefs.SetInt("MULTI", 9);
            }
            if (ten == true && PlayerPrefs.GetInt("MULTI") < 11)
            {
                PlayerPrefs.SetInt("MULTI", 10);
            }
            if (eleven == true && PlayerPrefs.GetInt("MULTI") < 12)
            {
                PlayerPrefs.SetInt("MULTI", 11);
            }
            if (twelve == true && PlayerPrefs.GetInt("MULTI") < 13)
            {
                PlayerPrefs.SetInt("MULTI", 12);
            }
            if (thirteen == true && PlayerPrefs.GetInt("MULTI") < 14)
            {
                PlayerPrefs.SetInt("MULTI", 13);
            }
            if (fourteen == true && PlayerPrefs.GetInt("MULTI") < 15)
            {
                PlayerPrefs.SetInt("MULTI", 14);
            }
            if (fifteen == true && PlayerPrefs.GetInt("MULTI") < 16)
            {
                PlayerPrefs.SetInt("MULTI", 15);
            }
            if (sixteen == true && PlayerPrefs.GetInt("MULTI") < 17)
            {
                PlayerPrefs.SetInt("MULTI", 16);
            }
            if (seventeen == true && PlayerPrefs.GetInt("MULTI") < 18)
            {
                PlayerPrefs.SetInt("MULTI", 17);
            }
            if (eighteen == true && PlayerPrefs.GetInt("MULTI") < 19)
            {
                PlayerPrefs.SetInt("MULTI", 18);
            }
            if (nineteen == true && PlayerPrefs.GetInt("MULTI") < 20)
            {
                PlayerPrefs.SetInt("MULTI", 19);
            }
            if (twenty == true && PlayerPrefs.GetInt("MULTI") < 21)
            {
                PlayerPrefs.SetInt("MULTI", 20);
            }
            if (twentyOne == true && PlayerPrefs.GetInt("MULTI") < 22)
            {
                PlayerPrefs.SetInt("MULTI", 21);
            }
            if (twentyTwo == true && PlayerPrefs.GetInt("MULTI") < 23)
            {
                PlayerPrefs.SetInt("MULTI", 22);
            }
            if (twentyThree == true && PlayerPrefs.GetInt("MULTI") < 24)
            {
                PlayerPrefs.SetInt("MULTI", 23);
            }
            if (twentyFour == true && PlayerPrefs.GetInt("MULTI") < 25)
            {
                PlayerPrefs.SetInt("MULTI", 24);
            }
            if (twentyFive == true && PlayerPrefs.GetInt("MULTI") < 26)
            {
                PlayerPrefs.SetInt("MULTI", 25);
            }
            if (twentySix == true && PlayerPrefs.GetInt("MULTI") < 27)
            {
                PlayerPrefs.SetInt("MULTI", 26);
            }
            if (twentySeven == true && PlayerPrefs.GetInt("MULTI") < 28)
            {
                PlayerPrefs.SetInt("MULTI", 27);
            }
            if (twentyEight == true && PlayerPrefs.GetInt("MULTI") < 29)
            {
                PlayerPrefs.SetInt("MULTI", 28);
            }
            if (twentyNine == true && PlayerPrefs.GetInt("MULTI") < 30)
            {
                PlayerPrefs.SetInt("MULTI", 29);
            }
            if (thirty == true && PlayerPrefs.GetInt("MULTI") < 31)
            {
                PlayerPrefs.SetInt("MULTI", 30);
            }





        }

        // Clears all thirty flags, including one, while coinLerp is true. The MULTI record already
        // saved in PlayerPrefs is not changed.
        if (stats.coinLerp == true)
        {
            one = false;
            two = false;
            three = false; four = false; five = false; six = false; seven = false; eight = false; nine = false; ten = false; eleven = false; twelve = false; thirteen = false; fourteen = false; fifteen = false; sixteen = false; seventeen = false; eighteen = false; nineteen = false; twenty = false; twentyOne = false; twentyTwo = false; twentyThree = false; twentyFour = false; twentyFive = false; twentySix = false; twentySeven = false; twentyEight = false; twentyNine = false; thirty = false;




        }












    }
}
