/*
 * Gates a free-coin button behind a timed wait kept in PlayerPrefs. coinClick saves the current
 * time in ticks under LastCoinCollect, disables the button and clears the skip time. isCoinReady
 * subtracts elapsed milliseconds and skipTime seconds from msToWait, and steps a sixteen-frame
 * clock sprite while the menu_2 screen exists. Once time is up, it re-enables the button's
 * ColourLerp and hides the clock and the fast-forward button. Update polls isCoinReady only while
 * the button is non-interactable, and it also persists skipTime under SKIPTIME.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class coinWait : MonoBehaviour
{
    private Button coinButton;
    public GameObject clock;
    public Sprite _0;
    public Sprite _1;
    public Sprite _2;
    public Sprite _3;
    public Sprite _4;
    public Sprite _5;
    public Sprite _6;
    public Sprite _7;
    public Sprite _8;
    public Sprite _9;
    public Sprite _10;
    public Sprite _11;
    public Sprite _12;
    public Sprite _13;
    public Sprite _14;
    public Sprite _15;

    private ulong lastCoinCollect;
    public float msToWait = 5000;
    /// <summary>
    /// Seconds taken off the wait. It is loaded from SKIPTIME and zeroed by each coinClick.
    /// </summary>
    public int skipTime;
    private GameObject fastForwardButton;

    void Start()
    {
        fastForwardButton = GameObject.Find("fastForward");

        skipTime = PlayerPrefs.GetInt("SKIPTIME");

        coinButton = GameObject.Find("addCoin").GetComponent<Button>();

        // A LastCoinCollect never saved leaves 0: no coin was ever collected, so the coin is ready.
        ulong.TryParse(PlayerPrefs.GetString("LastCoinCollect"), out lastCoinCollect);
        if (!isCoinReady())
        {
            coinButton.interactable = false;
        }
    }

    void Update()
    {
        // Only values above 1 are written here; coinClick is what writes the 0.
        if(skipTime > 1)
        {
            PlayerPrefs.SetInt("SKIPTIME", skipTime);
        }
        // coinButton is looked up again on every frame in which both objects exist, not only in
        // Start.
        if(GameObject.Find("menu_2") != null && GameObject.Find("addCoin") != null)
        {
            coinButton = GameObject.Find("addCoin").GetComponent<Button>();
        }
        if (!coinButton.IsInteractable())
        {
            if (isCoinReady())
            {
                coinButton.interactable = true;
            }
        }


    }

    public void coinClick()
    {
        lastCoinCollect = (ulong)DateTime.Now.Ticks;
        PlayerPrefs.SetString("LastCoinCollect", lastCoinCollect.ToString());
        coinButton.interactable = false;
        skipTime = 0;
        PlayerPrefs.SetInt("SKIPTIME", skipTime);
    }

    private bool isCoinReady()
    {
        // The clock is shown on every check and hidden below only when the wait is over.
        // ColourLerp is likewise switched off each time and on again only when the coin is ready.
        clock.SetActive(true);
        // A firstgame value of 0, which includes a key that was never saved, hides the
        // fast-forward button.
        if(PlayerPrefs.GetInt("firstgame") == 0)
        {
            fastForwardButton.SetActive(false);
        }
        else
        {
            fastForwardButton.SetActive(true);
        }
        coinButton.GetComponent<ColourLerp>().enabled = false;
        // Ticks are 100 ns; dividing by TicksPerMillisecond gives elapsed milliseconds. A clock
        // set back before lastCoinCollect gives a negative difference, so the wait grows by as much.
        long msElapsed = (DateTime.Now.Ticks - (long)lastCoinCollect) / TimeSpan.TicksPerMillisecond;
       

        // Example: with msToWait 5000, 2000 ms elapsed and skipTime 1, secondsLeft is (5000 -
        // 2000) / 1000 - 1 = 2.
        float secondsLeft = (msToWait - msElapsed)/1000.0f - skipTime;
        if (GameObject.Find("menu_2") != null)
        {
            // The thresholds step down by 18.75 s from 300 s, which is 300 / 16. The checks run in
            // order and later matches overwrite earlier ones, so 100 s left passes the 112.5 test
            // but not 93.75, and the clock shows _10. At exactly 281.25 neither of the first two
            // checks matches, so the sprite stays as it was.
            if(secondsLeft > 281.25f)
            {
                clock.GetComponent<Image>().sprite = _0;
            }
            if(secondsLeft < 281.25f)
            {
                clock.GetComponent<Image>().sprite = _1;
            }
            if (secondsLeft < 262.5f)
            {
                clock.GetComponent<Image>().sprite = _2;
            }
            if (secondsLeft < 243.75f)
            {
                clock.GetComponent<Image>().sprite = _3;
            }
            if (secondsLeft < 225)
            {
                clock.GetComponent<Image>().sprite = _4;
            }
            if (secondsLeft < 206.25f)
            {
                clock.GetComponent<Image>().sprite = _5;
            }
            if (secondsLeft < 187.5f)
            {
                clock.GetComponent<Image>().sprite = _6;
            }
            if (secondsLeft < 168.75f)
            {
                clock.GetComponent<Image>().sprite = _7;
            }
            if (secondsLeft < 150)
            {
                clock.GetComponent<Image>().sprite = _8;
            }
            if (secondsLeft < 131.25f)
            {
                clock.GetComponent<Image>().sprite = _9;
            }
            if (secondsLeft < 112.5f)
            {
                clock.GetComponent<Image>().sprite = _10;
            }
            if (secondsLeft < 93.75f)
            {
                clock.GetComponent<Image>().sprite = _11;
            }
            if (secondsLeft < 75)
            {
                clock.GetComponent<Image>().sprite = _12;
            }
            if (secondsLeft < 56.25f)
            {
                clock.GetComponent<Image>().sprite = _13;
            }
            if (secondsLeft < 37.5f)
            {
                clock.GetComponent<Image>().sprite = _14;
            }
            if (secondsLeft < 18.75f)
            {
                clock.GetComponent<Image>().sprite = _15;
            }
        }
        else
        {
            // Away from menu_2 the sprite is cleared, though the clock object was still set active
            // above.
            clock.GetComponent<Image>().sprite = null;
        }

        
        // The coin is ready only once secondsLeft is negative; at exactly 0 the method still
        // returns false.
        if (secondsLeft < 0)
        {
            coinButton.GetComponent<ColourLerp>().enabled = true;
            clock.SetActive(false);
            fastForwardButton.SetActive(false);
            return true;
        }
        return false;
    }
}
