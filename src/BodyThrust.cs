/*
 * Drives a physics body that starts with a small upward push, a random spin and a random nudge
 * along one of four local directions, then takes impulses through shoot() using the current thrust
 * value. Update caps thrust at 1250 and maps it to the engine sound's volume. It also unmutes the
 * ScopeAttachment audio once more than a second has passed. Touching a boundary-tagged collider
 * moves the body back to the playerspawn position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BodyThrust : MonoBehaviour
{
    Rigidbody2D rb;
    /// <summary>
    /// Not raised anywhere in this class; shoot() spends it as a force and Thrustreset sets it back
    /// to 0.
    /// </summary>
    [HideInInspector] public float thrust;
    [HideInInspector] public GameObject saw;

    private AudioSource Scope;
    [HideInInspector] public AudioSource m_AudioSource;
    public AudioClip blast;
    public GameObject playerspawn;
    private int pushDirection;
    private int pushForce;


    /// <summary>
    /// Counts up from Start and is never reset, so after the first second Scope is unmuted again on
    /// every frame.
    /// </summary>
    private float timer;
    // Use this for initialization
    void Start()
    {


        Scope = GameObject.Find("ScopeAttachment").GetComponent<AudioSource>();
        saw = GameObject.Find("PowerupSaw");
        m_AudioSource = GetComponent<AudioSource>();



        rb = GetComponent<Rigidbody2D>();
        rb.AddForce(transform.up * 10f);
        // Random.Range with ints excludes the upper bound: torque is 0 to 5, pushDirection is 1
        // to 4 and pushForce is 2 to 19.
        rb.AddTorque(Random.Range(0, 6));
        pushDirection = Random.Range(1, 5);
        pushForce = Random.Range(2, 20);
        // Values 1 to 4 map to up, down, right and left. The checks for 3 and 4 are out of numeric
        // order, but each value matches exactly one branch.
        if (pushDirection == 1)
        {

            rb.AddForce(transform.up * pushForce);
        }
        if (pushDirection == 2)
        {
            rb.AddForce(-transform.up * pushForce);
        }
        if (pushDirection == 4)
        {
            rb.AddForce(transform.right * pushForce);
        }
        if (pushDirection == 3)
        {
            rb.AddForce(-transform.right * pushForce);
        }


    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > 1f)
        {
            Scope.mute = false;
        }
        // The cap is applied only when Update runs, not at the point where shoot() reads thrust.
        if (thrust >= 1250)
        {
            thrust = 1250;
        }
        // Between 250 and 500, and at exactly 1000, no branch touches the volume, so it keeps its
        // last value.
        if (thrust < 250)
        {
            // Lerp toward 0 by deltaTime*2.5 eases the volume out. At 60 fps each frame removes
            // about 4% of what remains.
            m_AudioSource.volume = Mathf.Lerp(m_AudioSource.volume, 0, Time.deltaTime * 2.5f);
        }
        if(thrust > 500 && thrust < 1000)
        {
            m_AudioSource.volume = .5f;
        }
        if (thrust > 1000)
        {
            m_AudioSource.volume = 1;
        }

    }
    public void shoot()
    {

        rb.AddTorque(0.5f);
        rb.AddForce(transform.up * thrust);
        // Even a zero-second wait defers the reset until the coroutine resumes after this call
        // returns, so thrust is not zeroed at once.
        StartCoroutine("Thrustreset");

        m_AudioSource.pitch = Random.Range(.8f, 1.2f);
        // The sound plays only above 100, but the force and torque above are applied for any
        // thrust value.
        if (thrust > 100)
        {
            m_AudioSource.PlayOneShot(blast);
        }
    }
    IEnumerator Thrustreset()
    {

        yield return new WaitForSeconds(0f);
        thrust = 0;


    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("boundary"))
        {
            this.gameObject.transform.position = playerspawn.transform.position;
        }
    }


}
