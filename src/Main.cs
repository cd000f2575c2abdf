/*
 * Runs one round of the balloon-popping scene. Awake counts app launches in PlayerPrefs to show an
 * ad on every fourth launch. Start picks a random background and the spike prefab for the saved
 * "SLOT02" value, and shows the tutorial pointer until the first click. Each Update checks whether
 * any "enemy" balloon remains and, unless free roam is on, shows the win text and timer once none
 * does. FixedUpdate rolls for mystery balloons and, while the mouse is held, adds thrust to
 * BodyThrust. Presses fire held spikes or the saw, releases call shoot and spend scope charges,
 * and PinTipDeleter shares the scope, saw and counters through public fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class Main : MonoBehaviour
{
    /// <summary>
    /// Looked up by object name or on this object in Start, and used every frame and on each click,
    /// so those scene objects must exist when Start runs.
    /// </summary>
    private menuscript menu;
    private highscore highscore;
    private BodyThrust bodyScript;
    private PinTipDeleter deleter;
    private AbilitiesLoader abilites;

    [Header("...................................Gameobjects...................................")]
    public GameObject mainBalloon;
    public GameObject gate;
    /// <summary>
    /// Stays unassigned if the saved SLOT02 value is outside 0 to 3, since Start only maps those
    /// four values.
    /// </summary>
    private GameObject spikesLive;
    public GameObject sawLive;
    private GameObject powerupSpikes;
    private GameObject spikeSpawn;
    private GameObject sawSpawn;

    [Header("...................................Spikes...................................")]
    public GameObject spikesLive01;
    public GameObject spikesLive02;
    public GameObject spikesLive03;
    public GameObject spikesLive04;
    public int slot02Int;

    [Header("...................................Spawners...................................")]
    public GameObject mainSpawn;

    [Header("...................................Tutorial...................................")]
    private GameObject handPointerTutorialMain;
    private GameObject handPointerTutorialText;
    /// <summary>
    /// Reads 0 until this object is first pressed, then 1, and is saved as "TUTORIALMAIN" so the
    /// pointer stays hidden in later sessions.
    /// </summary>
    [HideInInspector] public int tutorialMain;

    [Header("...................................Background...................................")]
    public Image background;
    public Sprite[] BackgroundColours;
    private int indexB;

    [Header("...................................MysteryBalloon...................................")]
    public GameObject MysteryBalloon;
    public GameObject[] MysterySpawns;
    private GameObject MysterySpawnFinal;
    public float randomMysteryNumber;
    private int indexM;
    private float MysteryTimer;
    /// <summary>
    /// A mystery balloon spawns when randomMysteryNumber falls below this value. With the 5 set in
    /// Start, each roll of 0 to 99 spawns one with a 5 in 100 chance.
    /// </summary>
    public float mysterySpawnTime;

    [Header("...................................Audio...................................")]
    public AudioClip buildUp;
    private float audioTimer;
    private AudioSource m_AudioSource;

    [Header("...................................Buttons...................................")]
    public bool freeroaming;
    [HideInInspector] public bool win;

    [Header("...................................Text...................................")]
    public GameObject time;
    public GameObject youwin;


    [HideInInspector] public int scopeCounter;
    [HideInInspector] public int thrustBoostClicks;

    int ad;
    int launchCount;
    public int firstgame;
    /// <summary>
    /// Thrust added per second while the mouse is held, scaled by the fixed step in FixedUpdate.
    /// </summary>
    int thrustValue = 400;

    void Awake()
    {
        launchCount = PlayerPrefs.GetInt("TimesLaunched", 0);

        // The stored count goes 0, 1, 2, 3 and then back to 0 with an ad, so the ad comes on the
        // fourth, eighth and later launches, and only if one is ready.
        if (launchCount < 3)
        {
            launchCount = launchCount + 1;
        }

        else
        {
            launchCount = 0;
            ShowAd();
        }
        PlayerPrefs.SetInt("TimesLaunched", launchCount);
        firstgame = PlayerPrefs.GetInt("firstgame", 0);

        //tutorial
        tutorialMain = PlayerPrefs.GetInt("TUTORIALMAIN", 0);
        // GameObject.Find only returns active objects, so both pointers must be active at Awake
        // for the later SetActive calls to reach them.
        handPointerTutorialMain = GameObject.Find("handPointerTutorialMain");
        handPointerTutorialText = GameObject.Find("handPointerTutorialText");
    }



    // Use this for initialization
    void Start()
    {
        abilites = GetComponent<AbilitiesLoader>();

        menu = GameObject.Find("MENU").GetComponent<menuscript>();
        highscore = GameObject.Find("highscoretracker").GetComponent<highscore>();
        bodyScript = GameObject.Find("Body").GetComponent<BodyThrust>();
        deleter = GameObject.Find("PinTip").GetComponent<PinTipDeleter>();

        spikeSpawn = GameObject.Find("SpikeSpawn");
        sawSpawn = GameObject.Find("SawSpawn");

        m_AudioSource = GetComponent<AudioSource>();

        //background day night
        indexB = Random.Range(0, BackgroundColours.Length);
        background.sprite = BackgroundColours[indexB];

        youwin.SetActive(false);
        // The timer's colour lerp stays off unless Update sees the first win ever recorded in
        // "firstgame".
        time.GetComponent<ColourLerp>().lerping = false;
        time.SetActive(false);

        // Starting the roll at 1, below 5, makes the first FixedUpdate spawn a mystery balloon at
        // once.
        mysterySpawnTime = 5;
        randomMysteryNumber = 1;

        slot02Int = PlayerPrefs.GetInt("SLOT02", 0);
        if (slot02Int == 0)
        {
            spikesLive = spikesLive01;
        }
        if (slot02Int == 1)
        {
            spikesLive = spikesLive02;
        }
        if (slot02Int == 2)
        {
            spikesLive = spikesLive03;
        }
        if (slot02Int == 3)
        {
            spikesLive = spikesLive04;
        }

        // Only a player who has never pressed this object sees the pointer and its text.
        if (tutorialMain == 0)
        {
            handPointerTutorialMain.SetActive(true);
            handPointerTutorialText.SetActive(true);
        }
        print(tutorialMain);
    }

    void Update()
    {
        if (tutorialMain >= 1)
        {
            handPointerTutorialMain.SetActive(false);
            handPointerTutorialText.SetActive(false);
        }

        // While the boost is on, the body's thrust is set straight to 1200 every frame, which
        // overrides the per-second build in FixedUpdate.
        if (abilites.thrustBoostOn)
        {
            bodyScript.thrust = 1200;
        }
        else
        {
            thrustValue = 400;
        }


        // FindWithTag returns null only once no object tagged "enemy" is left, so a null here
        // means every balloon has been popped.
        mainBalloon = GameObject.FindWithTag("enemy");

        if (mainBalloon == null && !freeroaming)
        {
            // The "firstgame" flag limits the timer's colour lerp to the first win ever, across
            // sessions.
            if (PlayerPrefs.GetInt("firstgame") == 0)
            {
                time.GetComponent<ColourLerp>().lerping = true;
                PlayerPrefs.SetInt("firstgame", 1);
            }

            youwin.SetActive(true);
            time.SetActive(true);
            win = true;
        }

        // Resetting the counter while the scope is hidden gives a newly granted scope a full three
        // releases.
        if (!deleter.scopeAttachment.activeSelf)
        {
            scopeCounter = 0;
        }

        // Cached for OnMouseDown; a non-null value means a spikes power-up is held.
        powerupSpikes = GameObject.FindWithTag("powerupSpikes");

    }

    void FixedUpdate()
    {
        MysteryTimer = MysteryTimer + Time.deltaTime;

        if (MysteryTimer > 1)
        {
            // The integer overload gives 0 to 99, rolled once a second.
            randomMysteryNumber = Random.Range(0, 100);
            MysteryTimer = 0;
        }

        if (randomMysteryNumber < mysterySpawnTime)
        {
            indexM = Random.Range(0, MysterySpawns.Length);
            MysterySpawnFinal = MysterySpawns[indexM];
            Instantiate(MysteryBalloon, MysterySpawnFinal.transform);
            // 100 is never below the spawn threshold, so no further balloon spawns until the next
            // roll replaces it.
            randomMysteryNumber = 100;
        }

        if (Input.GetMouseButton(0))
        {
            // At 400 a second, holding for 1.5 seconds adds 600. The build-up sound replays once
            // per second held and stops on release.
            bodyScript.thrust += thrustValue * Time.deltaTime;
            audioTimer = audioTimer + Time.deltaTime;
            if (audioTimer > 1)
            {
                m_AudioSource.PlayOneShot(buildUp);
                audioTimer = 0f;
            }
        }
        else
        {
            m_AudioSource.Stop();
        }
    }




    /// <summary>
    /// Unity calls this when the mouse is pressed over this object's collider.
    /// </summary>
    void OnMouseDown()
    {
        m_AudioSource.clip = buildUp;
        m_AudioSource.PlayOneShot(buildUp);
        m_AudioSource.pitch = Random.Range(.9f, 1.1f);

        // Launches the chosen spikes from SpikeSpawn, then destroys every object tagged
        // "powerupSpikes" so the held power-up is spent.
        if (powerupSpikes != null)
        {
            Instantiate(spikesLive, spikeSpawn.transform.position, spikeSpawn.transform.rotation);
            GameObject[] g = GameObject.FindGameObjectsWithTag("powerupSpikes");
            for (int i = 0; i < g.Length; i++)
            {
                Destroy(g[i]);
            }
            Destroy(powerupSpikes);
        }
        // SawSet turns true only after PinTipDeleter's two-second SetSaw, so the saw cannot fire
        // before then.
        if (deleter.body.saw.activeSelf && deleter.SawSet)
        {
            deleter.body.saw.SetActive(false);
            Instantiate(sawLive, sawSpawn.transform.position, sawSpawn.transform.rotation);
        }
        if (abilites.thrustBoostOn)
        {
            thrustBoostClicks++;
        }

        tutorialMain = 1;
        PlayerPrefs.SetInt("TUTORIALMAIN", tutorialMain);
    }

    public void OnMouseUp()
    {
        bodyScript.shoot();
        // Each release with more than 500 thrust spends one scope charge. The counter goes 1, 2,
        // 3, and the third such release hides the scope and resets the count.
        if (deleter.scopeAttachment.activeSelf && bodyScript.thrust > 500)
        {
            scopeCounter += 1;

            if (scopeCounter > 2)
            {
                deleter.scopeAttachment.SetActive(false);
                scopeCounter = 0;
            }
        }
    }

    public void Restart()
    {
        // Reloads the current scene and zeroes the highscore tracker's timer fields.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        highscore.timer = 0;
        highscore.Tminute = 0;
        highscore.Tseconds = 0;
        highscore.maintimer = 0;

    }

    public void Freeroam()
    {
        // Update shows the win text only when freeroaming is false, so this keeps it hidden for
        // the rest of the scene.
        freeroaming = true;
        youwin.SetActive(false);
        time.SetActive(false);
    }

    public void Menu()
    {
        SceneManager.LoadScene("Scene_Menu");
        highscore.timer = 0;
        highscore.Tminute = 0;
        highscore.Tseconds = 0;
        highscore.maintimer = 0;

        menu.playing = false;
        menu.mainMenu.SetActive(true);
        menu.shopButton.SetActive(true);
        menu.prePlayMenu.SetActive(false);
    }


    public void ShowAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    public void RandomMysterySpawnIncrease()
    {
        // Started by name, so the string must match the coroutine below.
        StartCoroutine("MysteryIncrease");

    }

    IEnumerator MysteryIncrease()
    {
        // The roll is 0 to 5. Values 0 to 3 (4 in 6) spawn one balloon after two seconds, 5 spawns
        // a second one a further second later, and 4 spawns none.
        int randomNumber = Random.Range(0, 6);
        yield return new WaitForSeconds(2f);
        if (randomNumber < 4)
        {
            indexM = Random.Range(0, MysterySpawns.Length);
            MysterySpawnFinal = MysterySpawns[indexM];
            Instantiate(MysteryBalloon, MysterySpawnFinal.transform);
        }


        if (randomNumber == 5)
        {
            indexM = Random.Range(0, MysterySpawns.Length);
            MysterySpawnFinal = MysterySpawns[indexM];
            Instantiate(MysteryBalloon, MysterySpawnFinal.transform);

            yield return new WaitForSeconds(1f);

            indexM = Random.Range(0, MysterySpawns.Length);
            MysterySpawnFinal = MysterySpawns[indexM];
            Instantiate(MysteryBalloon, MysterySpawnFinal.transform);
        }

    }
}
