/*
 * Launches the object once along its local up axis and plays the attack sound. After that, every
 * four seconds it stops the audio source and plays the power-down sound. The timer counts the time
 * since the start or the last stop.
 */
using UnityEngine;

public class SawLive : MonoBehaviour
{
    Rigidbody2D rb;

    AudioSource m_audioSource;
    public AudioClip sawLoopAttack;
    public AudioClip sawPowerDown;

    float timer;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        m_audioSource = GetComponent<AudioSource>();

        // This is a single impulse-like push at start, so later motion is left entirely to the
        // physics engine.
        rb.AddForce(transform.up * 500f);

        m_audioSource.clip = sawLoopAttack;
        m_audioSource.PlayOneShot(sawLoopAttack);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if(timer > 4f)
        {
            Stop();
            timer = 0f;
        }
    }

    void Stop()
    {
        m_audioSource.Stop();
        m_audioSource.loop = false;
        m_audioSource.clip = sawPowerDown;
        m_audioSource.PlayOneShot(sawPowerDown);
        timer = 0f;
    }
}
