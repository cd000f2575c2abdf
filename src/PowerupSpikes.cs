using UnityEngine;

/// <summary>
/// Keeps the spikes power-up glued to the player's "Body" each frame.
/// </summary>
public class PowerupSpikes : MonoBehaviour
{
    Transform target;

    AudioSource m_audioSource;

    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("Body").GetComponent<Transform>();

        m_audioSource = GetComponent<AudioSource>();
        // Varying pitch stops repeated hits from sounding identical.
        m_audioSource.pitch = Random.Range(0.85f, 1.25f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// LateUpdate follows the body after it has moved this frame, avoiding a one-frame lag.
    /// </summary>
    void LateUpdate()
    {
        transform.position = target.position;

        transform.rotation = target.rotation;
    }
}
