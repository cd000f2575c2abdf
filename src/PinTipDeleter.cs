/*
 * Handles what the pin tip hits. Popping a balloon tagged "enemy" or "MysteryBalloon" spawns
 * confetti, destroys the balloon, plays a random pop and raises a combo multiplier when the pop
 * comes within a second of the last one. FixedUpdate turns the multiplier into a word on the
 * Multi_Text label, pulses its font size for high combos and fades its colour and a flash image
 * back. It also resets the multiplier to 1 a second after the last hit and clears the label after
 * more than three seconds at 1. Mystery balloons also hand out the three power-ups, spikes, scope
 * and saw, through the logic block in OnCollisionEnter2D and the Powerup coroutine. Start hides
 * the scope and saw two seconds in, and Main reads scopeAttachment, body and SawSet from here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PinTipDeleter : MonoBehaviour
{
    private Stats stats;

    [Header(".....................................Gameobjects.....................................")]
    public GameObject confetti;
    public GameObject confettiMystery;
    private GameObject powerupSpikes;
    /// <summary>
    /// Found by name in Start, which only sees active objects, so the scope must start active.
    /// Setscope hides it two seconds later.
    /// </summary>
    [HideInInspector] public GameObject scopeAttachment;
    /// <summary>
    /// Refreshed every Update from the "powerupSpikes" tag; non-null means a spikes power-up is in
    /// the scene.
    /// </summary>
    [HideInInspector] public GameObject spikesLive;
    /// <summary>
    /// Turns true when SetSaw hides the saw, and Main checks it before launching the saw.
    /// </summary>
    [HideInInspector] public bool SawSet;
    [HideInInspector] public BodyThrust body;

    public GameObject coinage;

    [Header(".....................................SpikesVisual.....................................")]
    public GameObject powerupSpikes01;
    public GameObject powerupSpikes02;
    public GameObject powerupSpikes03;
    public GameObject powerupSpikes04;
    /// <summary>
    /// Mapped each Update to one of the four spike visuals. Any value outside 0 to 3 leaves the
    /// previous choice in place.
    /// </summary>
    public int slot02Int;

    [Header(".....................................Audio.....................................")]
    public AudioClip[] pop;
    [HideInInspector] public AudioSource m_Audiosource;
    private int index;

    [Header(".....................................Text.....................................")]
    public Color color_1;
    public Color color_2;
    /// <summary>
    /// 1 means no combo. Each pop within a second of the previous one adds 1, and the values 2 to
    /// 30 each have a label below.
    /// </summary>
    [HideInInspector] public int multiplier = 1;
    [HideInInspector] public Text multiText;
    /// <summary>
    /// Counts time spent with the multiplier at 1 since the last hit. Past three seconds the label
    /// is cleared.
    /// </summary>
    [HideInInspector] public float fadetimer;
    /// <summary>
    /// Time since the last pop. Once it passes one second, hit and the multiplier reset.
    /// </summary>
    [HideInInspector] public float hitTimer;
    [HideInInspector] public bool hit;
    private float fontSizepingpong;
    private float fontSizeVariable;
    /// <summary>
    /// While true, the label's size pulses around fontSizeVariable instead of taking a fixed size.
    /// </summary>
    private bool bigWin;

    [Header(".....................................ColourFlash.....................................")]
    public Color colourFlash;
    public Color bigWinFlash;
    public Color transparent;
    [HideInInspector] public Image multiFlash;

    /// <summary>
    /// Rolled 0 to 99 on each enemy pop; below 5 drops a coin, a 5 in 100 chance.
    /// </summary>
    public int RandomNumberForCoin;

    void Start()
    {
        stats = GameObject.Find("StatsLoader").GetComponent<Stats>();

        m_Audiosource = GetComponent<AudioSource>();

        multiText = GameObject.Find("Multi_Text").GetComponent<Text>();
        multiText.color = color_1;

        multiFlash = GameObject.Find("Multi_Flash").GetComponent<Image>();
        multiFlash.color = transparent;

        scopeAttachment = GameObject.Find("ScopeAttachment");
        body = GameObject.Find("Body").GetComponent<BodyThrust>();
        // Both are started by name, so the strings must match the coroutines below.
        StartCoroutine("Setscope");
        StartCoroutine("SetSaw");
    }

    private IEnumerator Setscope()
    {
        yield return new WaitForSeconds(2);
        scopeAttachment.SetActive(false);
    }

    /// <summary>
    /// Hides the saw after two seconds and only then marks it ready for Main to launch.
    /// </summary>
    private IEnumerator SetSaw()
    {
        yield return new WaitForSeconds(2);
        body.saw.SetActive(false);
        SawSet = true;
    }

    void Update()
    {
        spikesLive = GameObject.FindWithTag("powerupSpikes");
        body = GameObject.Find("Body").GetComponent<BodyThrust>();                                  //loads in for new game taht sceen loads
        // Re-read every frame, so a slot change takes effect without reloading.
        slot02Int = PlayerPrefs.GetInt("SLOT02", 0);
        if (slot02Int == 0)
        {
            powerupSpikes = powerupSpikes01;
        }
        if (slot02Int == 1)
        {
            powerupSpikes = powerupSpikes02;
        }
        if (slot02Int == 2)
        {
            powerupSpikes = powerupSpikes03;
        }
        if (slot02Int == 3)
        {
            powerupSpikes = powerupSpikes04;
        }
    }

    void FixedUpdate()
    {
        // Lerping by the frame's delta each step moves a fixed fraction of the remaining gap, so
        // both colours ease back toward rest instead of reaching it on a schedule.
        multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime);
        multiFlash.color = Color.Lerp(multiFlash.color, transparent, Time.deltaTime);

        //reset multiplier
        if (hit)
        {
            hitTimer += Time.deltaTime;
            if (hitTimer > 1)
            {
                hit = false;
                hitTimer = 0;
                multiplier = 1;
            }

        }

        // After a pop at multiplier 1 the label clears about three seconds later. After a longer
        // combo it clears about four seconds after the last pop, because this count only runs once
        // the multiplier is back at 1.
        if (multiplier == 1)
        {
            fadetimer += Time.deltaTime;
            if (fadetimer > 3)
            {
                multiText.text = string.Empty;
            }
        }

        if (bigWin)
        {
            print("bigwintrue");
            // PingPong(Time.time * 50, 20) swings 0 to 20 and back every 0.8 seconds. At PENTA,
            // with 65 added, the size runs 65 to 85.
            fontSizepingpong = (Mathf.PingPong(Time.time * 50, 20)) + fontSizeVariable;
            multiText.fontSize = (int)fontSizepingpong;
            // Only a multiplier of 2 to 4 ends the pulse. After a reset to 1 it keeps running
            // until the next combo reaches 2.
            if (multiplier > 1 && multiplier < 5)
            {
                bigWin = false;
                print("bigwinfalse");
            }
        }

        //boom
        if (multiplier == 2)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime);
            multiText.text = "DOUBLE";
            multiText.fontSize = 50;
        }
        if (multiplier == 3)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime);
            multiText.text = "TRIPLE";
            multiText.fontSize = 55;
        }
        if (multiplier == 4)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 2);
            multiText.text = "QUAD";
            multiText.fontSize = 60;
        }
        if (multiplier == 5)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 2);
            multiText.text = "PENTA";
            bigWin = true;
            fontSizeVariable = 65;
            print("penta");
        }
        if (multiplier == 6)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 4);
            multiText.text = "HEX";
            fontSizeVariable = 70;
            bigWin = true;
        }
        if (multiplier == 7)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 4);
            multiText.text = "SEPTA";
            fontSizeVariable = 75;
            bigWin = true;
        }
        if (multiplier == 8)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 5);
            multiText.text = "OCTA";
            fontSizeVariable = 80;
        }
        if (multiplier == 9)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 5);
            multiText.text = "NOVA";
            fontSizeVariable = 90;
        }
        if (multiplier == 10)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "DECA";
            fontSizeVariable = 100;
        }
        if (multiplier == 11)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "ELEVEN";
            fontSizeVariable = 100;
        }
        if (multiplier == 12)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "TWELVE";
            fontSizeVariable = 100;
        }
        if (multiplier == 13)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "THIRTEEN";
            fontSizeVariable = 100;
        }
        if (multiplier == 14)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "FOURTEEN";
            fontSizeVariable = 100;
        }
        if (multiplier == 15)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "FIFTEEN";
            fontSizeVariable = 100;
        }
        if (multiplier == 16)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "SIXTEEN";
            fontSizeVariable = 100;
        }
        if (multiplier == 17)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "SEVENTEEN";
            fontSizeVariable = 100;
        }
        if (multiplier == 18)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "EIGHTEEN";
            fontSizeVariable = 100;
        }
        if (multiplier == 19)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "NINETEEN";
            fontSizeVariable = 100;
        }
        if (multiplier == 20)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "TWENTY";
            fontSizeVariable = 100;
        }
        if (multiplier == 21)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "TWENTY ONE";
            fontSizeVariable = 100;
        }
        if (multiplier == 22)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "TWENTY TWO";
            fontSizeVariable = 100;
        }
        if (multiplier == 23)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "TWENTY THREE";
            fontSizeVariable = 100;
        }
        if (multiplier == 24)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "TWENTY FOUR";
            fontSizeVariable = 100;
        }
        if (multiplier == 25)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "TWENTY FIVE";
            fontSizeVariable = 100;
        }
        if (multiplier == 26)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "TWENTY SIX";
            fontSizeVariable = 100;
        }
        if (multiplier == 27)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "TWENTY SEVEN";
            fontSizeVariable = 100;
        }
        if (multiplier == 28)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "TWENTY EIGHT";
            fontSizeVariable = 100;
        }
        if (multiplier == 29)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "TWENTY NINE";
            fontSizeVariable = 100;
        }
        if (multiplier == 30)
        {
            multiText.color = Color.Lerp(multiText.color, color_1, Time.deltaTime / 6);
            multiText.text = "THIRTY";
            fontSizeVariable = 100;
        }
    }



    void OnCollisionEnter2D(Collision2D coll)
    {

        if (coll.gameObject.CompareTag("enemy"))
        {

            // Picks a random clip from the pop array, whose upper bound is exclusive, for this
            // balloon.
            index = Random.Range(0, pop.Length);
            Instantiate(confetti, coll.gameObject.transform.position, coll.gameObject.transform.rotation);
            Destroy(coll.gameObject);
            m_Audiosource.clip = pop[index];
            m_Audiosource.Play();
            //multiplier hit
            if (hit)
            {
                multiplier += 1;
            }
            else
            {
                multiText.text = string.Empty;
            }
            //multiplier refresh
            hit = true;
            multiText.color = color_2;
            fadetimer = 0;
            hitTimer = 0;
            //flash
            if (multiplier > 4)
            {
                multiFlash.color = colourFlash;
            }
            //biflash
            if (multiplier > 7)
            {
                multiFlash.color = bigWinFlash;
            }

            RandomNumberForCoin = Random.Range(0, 100);
            if (RandomNumberForCoin < 5)
            {
                Instantiate(coinage, coll.gameObject.transform.position, Quaternion.Euler(0, 0, 0));
                stats.RandomCoin();
            }
        }

        if (coll.gameObject.CompareTag("MysteryBalloon"))
        {
            index = Random.Range(0, pop.Length);
            m_Audiosource.clip = pop[index];
            m_Audiosource.Play();
            Instantiate(confettiMystery, coll.gameObject.transform.position, coll.gameObject.transform.rotation);
            Destroy(coll.gameObject);
            //multiplier stuff
            if (hit)
            {
                multiplier += 1;
            }
            else
            {
                multiText.text = string.Empty;
            }
            hit = true;
            multiText.color = color_2;
            fadetimer = 0;
            hitTimer = 0;

            // Powerup runs up to its first yield right here, so it reads what is held before the
            // logic block below changes anything. Both can grant power-ups from the same pop.
            StartCoroutine("Powerup");
            //________________LOGIC_________________

            if (spikesLive == null && scopeAttachment.activeSelf && body.saw.activeSelf)
            {
                Instantiate(powerupSpikes);
            }

            // With spikes and saw held, this shows the scope. The last check below then also
            // matches, resetting the counter again and playing the scope sound.
            if (!scopeAttachment.activeSelf && spikesLive != null && body.saw.activeSelf)
            {
                scopeAttachment.SetActive(true);
                GameObject.Find("Main").GetComponent<Main>().scopeCounter = 0;
            }
            // Showing the saw here likewise makes the final check match on the same pop.
            if (scopeAttachment.activeSelf && (spikesLive != null) && !body.saw.activeSelf)
            {
                body.saw.SetActive(true);
            }
            // With all three held, a pop refreshes the scope's charges in Main and plays the
            // scope's sound.
            if (scopeAttachment.activeSelf && spikesLive != null && body.saw.activeSelf)
            {
                GameObject.Find("Main").GetComponent<Main>().scopeCounter = 0;
                GameObject.Find("ScopeAttachment").GetComponent<AudioSource>().Play();
            }
            //_________________LOGIC_________________
        }
    }

    IEnumerator Powerup()
    {
        // What is held is read once, so a power-up granted by one branch fires no other branch.
        bool sawHeld = body.saw.activeSelf, scopeHeld = scopeAttachment.activeSelf, spikesHeld = spikesLive != null;
        // Random.Range(1, 3) on ints gives 1 or 2, so each held power-up grants one of the other
        // two with even odds after 0.1 s. When several are held, the grants follow each other 0.1
        // s apart.
        if (sawHeld)
        {
            int sawactiverand = Random.Range(1, 3);
            yield return new WaitForSeconds(.1f);
            if (sawactiverand == 1)
            {
                Instantiate(powerupSpikes);
            }
            if (sawactiverand == 2)
            {
                scopeAttachment.SetActive(true);
            }
        }
        if (scopeHeld)
        {
            int scoperand = Random.Range(1, 3);
            yield return new WaitForSeconds(.1f);
            if (scoperand == 1)
            {
                Instantiate(powerupSpikes);
            }
            if (scoperand == 2)
            {
                body.saw.SetActive(true);
            }
        }
        if (spikesHeld)
        {
            int spikesrand = Random.Range(1, 3);
            yield return new WaitForSeconds(.1f);
            if (spikesrand == 1)
            {
                scopeAttachment.SetActive(true);
            }
            if (spikesrand == 2)
            {
                body.saw.SetActive(true);
            }
        }
        // With nothing held, the roll is 1 to 3 and grants any one of the three power-ups.
        if (!spikesHeld && !scopeHeld && !sawHeld)
        {
            int mysteryrand = Random.Range(1, 4);
            yield return new WaitForSeconds(.1f);
            if (mysteryrand == 1)
            {
                Instantiate(powerupSpikes);
            }
            if (mysteryrand == 2)
            {
                scopeAttachment.SetActive(true);
            }
            if (mysteryrand == 3)
            {
                body.saw.SetActive(true);
            }
        }
    }
}
