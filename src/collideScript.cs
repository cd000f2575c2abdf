/*
 * Handles a balloon's reactions. Each frame it copies the AbilitiesLoader instaPopOn flag into the
 * linked ColourLerp's balloonLerping. It plays its sound on hitting enemy, wall, Player or top
 * objects. When instaPopOn is set and the balloon is not a Mystery one, a click pops it.
 */
using UnityEngine;

public class collideScript : MonoBehaviour
{
    public ColourLerp colourlerp;
    private AbilitiesLoader abilites;






    private AudioSource m_AudioSource;
    public AudioClip pop;

    public GameObject confetti;
    private float rand;

    private bool BalloonLerping;
    public bool Mystery;




    void Start()
    {
        abilites = GameObject.Find("Main").GetComponent<AbilitiesLoader>();
        m_AudioSource = GetComponent<AudioSource>();
        rand = Random.Range(.75f, 1.25f);
    }

    void Update()
    {
        if(abilites.instaPopOn == true)
        {
            if (colourlerp != null)
            {
                colourlerp.balloonLerping = true;
            }
        }
        else
        {
            if (colourlerp != null)
            {
               colourlerp.balloonLerping = false;
            }
        }

    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("enemy") || coll.gameObject.CompareTag("wall") || coll.gameObject.CompareTag("Player") || coll.gameObject.CompareTag("top"))
        {
            m_AudioSource.Play();
            // rand is picked once in Start, between 0.75 and 1.25, so every bump of this balloon
            // uses the same pitch.
            m_AudioSource.pitch = rand;
        }

    }
    void OnMouseDown()
    {
        if(abilites.instaPopOn == true && Mystery == false)
        {
            // Hiding the sprite and delaying Destroy by 0.2 s leaves time for the pop sound to
            // play. Clearing instaPopOn means later clicks no longer pop balloons.
            GetComponent<SpriteRenderer>().enabled = false;
            m_AudioSource.clip = pop;
            m_AudioSource.PlayOneShot(pop);
            Instantiate(confetti, transform.position, transform.rotation);
            abilites.instaPopOn = false;
            Destroy(gameObject,.2f);
        }

    }
}
