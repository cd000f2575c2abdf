/*
 * Gives each spawned balloon a random scale from 0.5 to 3, an upward push of ten times that scale
 * and a lifetime of 75 divided by the scale. The balloon is removed early on touching a boundary.
 */
using UnityEngine;

public class spawnballoon : MonoBehaviour
{


    public float randScale;
    private float speed;
    void Start()
    {

        randScale = Random.Range(.5f, 3f);
        // The two-argument Vector3 leaves the z scale at 0.
        GetComponent<Transform>().localScale = new Vector3(randScale, randScale);
        speed = randScale*10;
   
        GetComponent<Rigidbody2D>().AddForce(transform.up * speed);
        // Larger balloons live shorter: a scale of 3 gives 25 s, and a scale of 0.5 gives 150 s.
        Destroy(gameObject, 75/randScale);










    }

    // Update is called once per frame
    void Update()
    {



    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("boundary"))
        {
            Destroy(this.gameObject);
        }
    }


}
