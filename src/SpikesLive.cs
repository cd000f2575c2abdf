/*
 * Pushes the object along its local up axis with a force of 400 at start, then pops what it hits.
 * An object tagged enemy or MysteryBalloon is replaced by the matching confetti prefab at its
 * position and rotation, and a random pop clip plays on the PinTip deleter's audio source.
 */
using UnityEngine;

public class SpikesLive : MonoBehaviour
{
    [Header(".....................................Gameobjects.....................................")]
    public GameObject confetti;
    public GameObject confettiMystery;
    PinTipDeleter deleter;

    Rigidbody2D rb;
    int index;

    // Start is called before the first frame update
    void Start()
    {
        deleter = GameObject.Find("PinTip").GetComponent<PinTipDeleter>();

        rb = GetComponent<Rigidbody2D>();

        rb.AddForce(transform.up * 400f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("enemy"))
        {
            Instantiate(confetti, coll.gameObject.transform.position, coll.gameObject.transform.rotation);
            Destroy(coll.gameObject);

            // The int Random.Range excludes its upper bound, giving 0 to pop.Length - 1, so pop
            // must hold at least one clip. Calling Play restarts the shared source, so a new pop
            // cuts off the previous one.
            index = Random.Range(0, deleter.pop.Length);
            deleter.m_Audiosource.clip = deleter.pop[index];
            deleter.m_Audiosource.Play();

        }

        if (coll.gameObject.CompareTag("MysteryBalloon"))
        {
            Instantiate(confettiMystery, coll.gameObject.transform.position, coll.gameObject.transform.rotation);
            Destroy(coll.gameObject);

            index = Random.Range(0, deleter.pop.Length);
            deleter.m_Audiosource.clip = deleter.pop[index];
            deleter.m_Audiosource.Play();
        }
    }
}
