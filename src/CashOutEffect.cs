/*
 * Plays the cash-out celebration: CashOutTextEffect shows copies of the score and time text in
 * colour_1, starts the coin particles and, two seconds later, enlarges the total-coin text and
 * icon. While the effect runs, Update fades the copies toward colour_2; after three seconds it
 * restores colour_1, hides the copies and ends the run. When idle, Update recomputes the particle
 * cap from menu.multiCoin divided by menu.timeCoin and stops emission. It shrinks the total-coin
 * display again whenever stats.coinLerp is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CashOutEffect : MonoBehaviour
{
    private menuscript menu;
    private Stats stats;
    private ParticleSystem coinage;
    private GameObject totalCoinImage;
    private GameObject scoreDupe;
    private GameObject timeDupe;
    private Text totalCoinText;
    private Text score;
    private Text time;




    [Header("..................................Colours................................")]
    public Color colour_1;
    public Color colour_2;




    private bool lerp = false;
    private float timer;
    private int maxcoin;


    /// <summary>
    /// All lookups use GameObject.Find by name, which returns only active objects, so the duplicate
    /// texts must be active when Awake runs.
    /// </summary>
    void Awake()
    {
        menu = GameObject.Find("MENU").GetComponent<menuscript>();
        totalCoinText = GameObject.Find("coinAmount").GetComponent<Text>();
        coinage = GameObject.Find("CoinParticle").GetComponent<ParticleSystem>();
        stats = GameObject.Find("StatsLoader").GetComponent<Stats>();
        totalCoinImage = GameObject.Find("totalCoinImage");
        scoreDupe = GameObject.Find("ScoreDuplicate");
        timeDupe = GameObject.Find("TimeDuplicate");

        score = scoreDupe.GetComponent<Text>();
        time = timeDupe.GetComponent<Text>();
    }




    // Update is called once per frame
    void Update()
    {
        // The cap is written every frame, but maxcoin changes only in the idle branch. The value
        // from the frame before CashOutTextEffect therefore holds for the whole run.
        ParticleSystem.MainModule settings = coinage.main;
        settings.maxParticles = maxcoin;


        if (lerp)
        {
            timer += Time.deltaTime;
            // Lerping from the current colour by deltaTime moves a fraction of the remaining gap
            // each frame, so colour_2 is approached but never reached. The three-second timer ends
            // the fade instead.
            score.color = Color.Lerp(score.color, colour_2, Time.deltaTime);
            time.color = Color.Lerp(time.color, colour_2, Time.deltaTime);
            if (timer > 3)
            {
                score.color = colour_1;
                time.color = colour_1;
                scoreDupe.SetActive(false);
                timeDupe.SetActive(false);


                lerp = false;
                timer = 0;
            }

            
        }
        else
        {
            // This is integer division: with multiCoin 25 and timeCoin 10 the cap is 2.
            maxcoin = menu.multiCoin / menu.timeCoin;
            coinage.Stop();
        }
        // This resets the size on every frame while coinLerp is false, so the enlargement from
        // TotalCoinTextFontIncrease only lasts while coinLerp is true.
        if (!stats.coinLerp)
        {
            totalCoinText.fontSize = 20;
            totalCoinImage.GetComponent<RectTransform>().localScale = new Vector2(.65f, .65f);
        }
    }


    public void CashOutTextEffect()
    {
    
        timeDupe.SetActive(true);
        scoreDupe.SetActive(true);
        score.fontSize = 50;
        time.fontSize = 50;
        score.text = menu.score.text;
        time.text = menu.time.text;

        score.color = colour_1;
        time.color = colour_1;
    
    
    
        lerp = true;
        coinage.Play();
        StartCoroutine("TotalCoinTextFontIncrease");
    }


    private IEnumerator TotalCoinTextFontIncrease()
    {
        // Two seconds lands partway through the three-second fade run by Update.
        yield return new WaitForSeconds(2);
        totalCoinText.fontSize = 25;
        totalCoinImage.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
    }
}
