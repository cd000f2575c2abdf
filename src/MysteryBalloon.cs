/*
 * Moves a mystery balloon upward with a steady force and controls which borders it can hit. It
 * always passes through the top border. After 10 seconds it also stops colliding with the side and
 * bottom borders, but only if more than two such balloons exist. Touching a wall switches its
 * capsule collider off for up to 1.5 seconds, and touching a boundary destroys it.
 */
using UnityEngine;

public class MysteryBalloon : MonoBehaviour
{
    private GameObject bordertop;
    private GameObject borderRight;
    private GameObject borderLeft;
    private GameObject borderBottom;

    private Rigidbody2D rb;
    private bool hit;
    private bool exit;
    private float timer;
    private float physicsTimer;

    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        bordertop = GameObject.Find("Border_Top");
        borderRight = GameObject.Find("Border_Right");
        borderLeft = GameObject.Find("Border_Left");
        borderBottom = GameObject.Find("Border_BottomR");
    }
    void Update()
    {
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), bordertop.GetComponent<Collider2D>());

        physicsTimer += Time.deltaTime;
        // FindObjectsOfType counts active objects of this exact type, this one included.
        if (physicsTimer > 10f && FindObjectsOfType(GetType()).Length > 2)
        {
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), borderRight.GetComponent<Collider2D>());
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), borderLeft.GetComponent<Collider2D>());
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), borderBottom.GetComponent<Collider2D>());
        }
    }

    private void FixedUpdate()
    {
        // The force acts along the balloon's own up axis and is added on every physics step.
        rb.AddForce(transform.up * 0.8f);

        if (hit)
        {
            // In FixedUpdate, deltaTime is the fixed step, so this counts physics time. hit is
            // never cleared, so from then on the collider is switched on again every 1.5 seconds.
            timer += Time.deltaTime;
            if(timer > 1.5f)
            {
                GetComponent<CapsuleCollider2D>().enabled = true;
                timer = 0;
            }
        }
    }
    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("wall") && !hit)
        {
            // Turning the capsule collider off on the first wall contact lets the balloon pass
            // through until FixedUpdate turns it on again.
            GetComponent<CapsuleCollider2D>().enabled = false;
            hit = true;

        }
        if (coll.gameObject.CompareTag("boundary"))
        {
            Destroy(gameObject);
        }

    }

}
