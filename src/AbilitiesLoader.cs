/*
 * Runs the three single-use abilities during play. Stock counts come from PlayerPrefs at Start.
 * Each Use method is wired to a button; it plays a sound, starts a full-screen colour flash, sets
 * a public "on" flag and spends one charge. Update then runs each ability's timer, locks its
 * button while it is active, and restores it when the timer or click limit ends. Mystery Increase
 * and Thrust Boost also write fields on Main (randomMysteryNumber, thrustBoostClicks).
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilitiesLoader : MonoBehaviour
{
    private Main mainscript;
    private GameObject instaPop;
    private GameObject mysteryIncrease;
    private GameObject thrustBoost;
    /// <summary>
    /// Remaining charges per ability, saved back under INSTA, MYSTERY and THRUST when one is spent.
    /// </summary>
    private int instaAmount;
    private int mysteryAmount;
    private int thrustAmount;
    /// <summary>
    /// Total charges across all three abilities; Update saves it as ABILITIES every frame.
    /// </summary>
    private int abilitiesAmount;

    [HideInInspector]
    public bool instaPopOn;
    [HideInInspector]
    public bool mysteryIncreaseOn;
    [HideInInspector]
    public bool thrustBoostOn;

    private float mysteryTimer;
    private float thrustTimer;
    private float instaPopTimer;

    [Header("........................................Audio........................................")]
    public AudioClip thrustBoostAudio;
    public AudioClip abilitiesAudio;
    public AudioClip pop;
    private AudioSource m_audioSource;

    [Header("........................................Colours........................................")]
    public Color Colour_1;
    private Image abilitesFlash;
    public Color Colour_2;
    public Color Colour_3;
    public Color transparent;
    private bool isFlashing;
    private float flashTimer;

    private GameObject NewShader;
    private float shaderTimer;
    private bool shaderTimerOn;

    private GameObject handPointerTutorial;

    private void Awake()
    {
        mainscript = GameObject.Find("Main").GetComponent<Main>();
        NewShader = GameObject.Find("NewShader");
        abilitesFlash = GameObject.Find("AbilitiesFlash").GetComponent<Image>();
        m_audioSource = GameObject.Find("AbilitiesAudio").GetComponent<AudioSource>();
        instaPop = GameObject.Find("instaPop");
        mysteryIncrease = GameObject.Find("mysteryIncrease");
        thrustBoost = GameObject.Find("thrustBoost");
        handPointerTutorial = GameObject.Find("handPointerTutorial");
    }
    void Start()
    {
        instaPop.SetActive(false);
        mysteryIncrease.SetActive(false);
        thrustBoost.SetActive(false);

        instaPopOn = false;
        mysteryIncreaseOn = false;
        thrustBoostOn = false;

        instaAmount = PlayerPrefs.GetInt("INSTA", 0);
        mysteryAmount = PlayerPrefs.GetInt("MYSTERY", 0);
        thrustAmount = PlayerPrefs.GetInt("THRUST", 0);
        abilitiesAmount = PlayerPrefs.GetInt("ABILITIES", 0);

        abilitesFlash.color = transparent;
        NewShader.SetActive(false);
        handPointerTutorial.SetActive(false);
    }


    void Update()
    {
        // Because this is written every frame, the decrement made in a Use method reaches storage
        // on the next frame.
        PlayerPrefs.SetInt("ABILITIES",abilitiesAmount);

        if (isFlashing)
        {
            // A Lerp with t = deltaTime moves the colour a small share of the way to transparent
            // each frame. It fades fast at first, then slowly, and after 3 seconds it snaps fully
            // clear.
            abilitesFlash.color = Color.Lerp(abilitesFlash.color, transparent, Time.deltaTime);
            flashTimer += Time.deltaTime;
            if(flashTimer > 3)
            {
                flashTimer = 0;
                abilitesFlash.color = transparent;
                isFlashing = false;
            }
        }
 

        // A button is shown only while its ability has charges, so the Use methods can be reached
        // from the UI only while a charge remains.
        if (instaAmount > 0)
        {
            instaPop.SetActive(true);
        } else
        {
            instaPop.SetActive(false);
        }
        if (mysteryAmount > 0)
        {
            mysteryIncrease.SetActive(true);
        }
        else
        {
            mysteryIncrease.SetActive(false);
        }
        if(thrustAmount > 0)
        {
            thrustBoost.SetActive(true);
        } else
        {
            thrustBoost.SetActive(false);
        }

        if (instaPopOn)
        {
            instaPop.GetComponent<Button>().interactable = false;
            instaPop.GetComponent<ColourLerp>().enabled = false;
            // This object's own BoxCollider2D stays off for as long as Insta Pop is on.
            GetComponent<BoxCollider2D>().enabled = false;

            instaPopTimer += Time.deltaTime;
            // If Insta Pop is still on after 3 seconds, a hand pointer follows the main balloon,
            // offset 0.5 to the right and 0.5 down.
            if(instaPopTimer > 3)
            {
               handPointerTutorial.SetActive(true);
               handPointerTutorial.transform.position = new Vector2(mainscript.mainBalloon.transform.position.x + 0.5f, mainscript.mainBalloon.transform.position.y + -0.5f);
            }
        } else
        {
            instaPop.GetComponent<Button>().interactable = true;
            instaPop.GetComponent<ColourLerp>().enabled = true;
            GetComponent<BoxCollider2D>().enabled = true;
            if (handPointerTutorial.activeSelf)
            {
                handPointerTutorial.SetActive(false);
            }

            instaPopTimer = 0;

        }
        if (mysteryIncreaseOn)
        {
            mysteryIncrease.GetComponent<Button>().interactable = false;
            mysteryIncrease.GetComponent<ColourLerp>().enabled = false;
            shaderTimerOn = true;
            mysteryTimer += Time.deltaTime;

            // Between 0.5 and 3 seconds, Main's value is forced to 40 every frame, replacing the 2
            // set when the ability was used.
            if(mysteryTimer > 0.5f && mysteryTimer < 3)
            {
                mainscript.randomMysteryNumber = 40;
            }

            if(mysteryTimer > 6f)
            {
                mysteryIncreaseOn = false;
                mysteryTimer = 0;
            }
        }

        // The shader effect runs 10 seconds from the mystery use, longer than the 6-second mystery
        // flag. The mystery button is unlocked only here, so it stays locked until the shader
        // ends.
        if (shaderTimerOn)
        {
            shaderTimer += Time.deltaTime;
            NewShader.SetActive(true);
            if (shaderTimer > 10)
            {
                shaderTimerOn = false;
                NewShader.SetActive(false);
                shaderTimer = 0;
                mysteryIncrease.GetComponent<Button>().interactable = true;
                mysteryIncrease.GetComponent<ColourLerp>().enabled = true;
            }
        }

        if (thrustBoostOn)
        {
            thrustBoost.GetComponent<ColourLerp>().enabled = false;
            thrustBoost.GetComponent<Button>().interactable = false;
            thrustTimer += Time.deltaTime;
            // The boost ends after 5 seconds or once Main's click count passes 3, that is, on the
            // fourth counted click. The count is then zeroed for the next use.
            if(thrustTimer > 5 || mainscript.thrustBoostClicks > 3)
            {
                thrustBoost.GetComponent<ColourLerp>().enabled = true;
                thrustBoost.GetComponent<Button>().interactable = true;
                thrustBoostOn = false;
                thrustTimer = 0;
                mainscript.thrustBoostClicks = 0;
            }
        }
    }
    /// <summary>
    /// Spends one Insta Pop charge and flashes Colour_1. Update never clears instaPopOn, so its
    /// button stays locked while the flag remains set.
    /// </summary>
    public void UseInstaPop()
    {
        m_audioSource.clip = abilitiesAudio;
        m_audioSource.PlayOneShot(abilitiesAudio);
        instaPopOn = true;
        isFlashing = true;
        abilitesFlash.color = Colour_1;
        flashTimer = 0;
        print("instaPop");
        instaAmount -= 1;
        PlayerPrefs.SetInt("INSTA", instaAmount);
        abilitiesAmount -= 1;


    }
    public void UseMysteryIncrease()
    {
        m_audioSource.clip = abilitiesAudio;
        m_audioSource.PlayOneShot(abilitiesAudio);
        // Sets Main's value to 2 at once; Main's spawn-increase method is called only after the
        // counts are updated.
        mainscript.randomMysteryNumber = 2;
        mysteryIncreaseOn = true;
        isFlashing = true;
        abilitesFlash.color = Colour_2;
        flashTimer = 0;

        mysteryAmount -= 1;
        PlayerPrefs.SetInt("MYSTERY", mysteryAmount);
        abilitiesAmount -= 1;

        mainscript.RandomMysterySpawnIncrease();
    }

    public void UseThrustBoost()
    {
        // PlayOneShot plays the clip it is given whatever the clip field holds, so both sounds
        // play over each other.
        m_audioSource.clip = abilitiesAudio;
        m_audioSource.PlayOneShot(abilitiesAudio);
        m_audioSource.clip = thrustBoostAudio;
        m_audioSource.PlayOneShot(thrustBoostAudio);
        thrustBoostOn = true;
        isFlashing = true;
        abilitesFlash.color = Colour_3;
        flashTimer = 0;
        print("thrustBoost");
        thrustAmount -= 1;
        PlayerPrefs.SetInt("THRUST", thrustAmount);
        abilitiesAmount -= 1;

    }

}
