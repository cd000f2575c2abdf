/*
 * Starts the scope invisible and muted, with a random pitch from 0.85 to 1.25. Once more than
 * three seconds have passed, it shows the scope in the normal colour and unmutes it.
 */
using UnityEngine;

public class ScopeMain : MonoBehaviour
{
    [Header(".....................................Scope.....................................")]
    public Color normal;
    public Color tranparentScope;
    float timer;

    AudioSource m_audioSource;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<SpriteRenderer>().color = tranparentScope;

        m_audioSource = GetComponent<AudioSource>();
        m_audioSource.pitch = Random.Range(0.85f, 1.25f);

        

        m_audioSource.mute = true;

    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // The timer is never reset, so after three seconds this block reapplies the same values
        // every frame.
        if(timer > 3f)
        {
            GetComponent<SpriteRenderer>().color = normal;
            m_audioSource.mute = false;
        }
    }
}
