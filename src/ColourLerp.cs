/*
 * Pulses colours on up to three optional targets, a UI Image, a UI Text and a SpriteRenderer. Each
 * eases toward colour2 early in a repeating cycle, holds, then eases back toward colour1 late in
 * it. One timer drives all three, and whichever animated branch sees it pass resetTime restarts
 * the cycle for the others. The Image always pulses. The Text pulses only while the persistent
 * menu reports a new high score, and the Sprite only while balloonLerping is set; otherwise each
 * is held at colour2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColourLerp : MonoBehaviour
{
    menuscript menu;

    [Header("...........................Colours................................")]
    public Color colour1;
    public Color colour2;

    [Header("...........................InsertToLerp................................")]
    public Image Image;
    public Text text;
    public SpriteRenderer Sprite;

    [HideInInspector] public bool lerping;
    public bool balloonLerping;
    public float multiplier;
    float timer;

    [Header("...........................TimerSettings................................")]
    public float firstTime = 0.75f;
    public float secondTime = 1.5f;
    public float resetTime = 2.25f;

    void Update()
    {
        // The menu is looked up by name every frame, so an object called MENU carrying menuscript
        // must exist in every scene that uses this component, or the next line throws.
        menu = GameObject.Find("MENU").GetComponent<menuscript>();

        if(menu.newHighScore)
        {
            lerping = true;
        }
        else
        {
            lerping = false;
        }

        timer += Time.deltaTime;

        if(Image != null)
        {
            // With t = Time.deltaTime, Color.Lerp closes a fraction of the remaining gap each
            // frame, about 1/60 at 60 fps, so the colour eases in without ever landing exactly on
            // it. Between firstTime and secondTime neither branch runs and the colour holds.
            if (timer < firstTime)
            {
                Image.color = Color.Lerp(Image.color, colour2, Time.deltaTime);

            }

            if (timer > secondTime)
            {
                Image.color = Color.Lerp(Image.color, colour1, Time.deltaTime);

            }

            // Because the timer is shared, a reset here means the text and sprite checks below
            // already see a timer of 0 on this same frame.
            if (timer > resetTime)
            {
                timer = 0f;
            }
        }
        

        if(text != null)
        {
            if (lerping)
            {
                if (timer < firstTime)
                {
                    // Color.Lerp clamps t to 0..1, so a multiplier large enough for Time.deltaTime
                    // * multiplier to reach 1 snaps straight to the target, and a multiplier of 0
                    // freezes the colour.
                    text.color = Color.Lerp(text.color, colour2, Time.deltaTime * multiplier);

                }

                if (timer > secondTime)
                {
                    text.color = Color.Lerp(text.color, colour1, Time.deltaTime * multiplier);

                }

                if (timer > resetTime)
                {
                    timer = 0f;
                }
            }
            else
            {
                text.color = colour2;
            }
        }
        

        if (Sprite != null)
        {
            if (balloonLerping)
            {
                if (timer < firstTime)
                {
                    Sprite.color = Color.Lerp(Sprite.color, colour2, Time.deltaTime);

                }

                if (timer > secondTime)
                {
                    Sprite.color = Color.Lerp(Sprite.color, colour1, Time.deltaTime);
                }

                if (timer > resetTime)
                {
                    timer = 0f;
                }
            }
            else
            {
                Sprite.color = colour2;
            }
        }
    }
}
