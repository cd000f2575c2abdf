/*
 * Plays a startup sound once, then starts an idle clip whenever the audio source reports it is not
 * playing. Start and every frame mirror the PinTip object's SawSet flag. When the flag is off, the
 * saw is muted and drawn in the transparent colour; when it is on, the saw is heard and drawn in
 * norm.
 */
using UnityEngine;

public class SawMain : MonoBehaviour
{
    PinTipDeleter deleter;

    [HideInInspector] public AudioSource m_audioSource;
    public AudioClip startup;
    public AudioClip idleLoop;

    public Color norm;
    public Color transparent;

    // Start is called before the first frame update
    void Start()
    {
        deleter = GameObject.Find("PinTip").GetComponent<PinTipDeleter>();

        m_audioSource = GetComponent<AudioSource>();

        m_audioSource.loop = false;
        m_audioSource.clip = startup;
        m_audioSource.PlayOneShot(startup);

        if (!deleter.SawSet)
        {
            m_audioSource.mute = true;
            GetComponent<SpriteRenderer>().color = transparent;
        }
        else
        {
            m_audioSource.mute = false;
            GetComponent<SpriteRenderer>().color = norm;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_audioSource.isPlaying)
        {
            m_audioSource.PlayOneShot(idleLoop);
            m_audioSource.loop = true;
            m_audioSource.clip = idleLoop;
        }

        // Muting instead of stopping lets playback carry on silently, so turning SawSet back on is
        // heard at once without restarting a clip.
        if (!deleter.SawSet)
        {
            m_audioSource.mute = true;
            GetComponent<SpriteRenderer>().color = transparent;
        }
        else
        {
            m_audioSource.mute = false;
            GetComponent<SpriteRenderer>().color = norm;
        }
    }
}
