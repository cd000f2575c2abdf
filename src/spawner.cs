/*
 * Places five balloons at random points when the scene starts. After that, once a second it draws
 * a whole number from 0 to 49, and on a draw below 15 it spawns one balloon at a random entry of
 * spawn. That gives a 15 in 50, or 30 percent, chance each second.
 */
using UnityEngine;

public class spawner : MonoBehaviour
{
    public GameObject balloon;
    public GameObject[] spawn;

    GameObject actualSpawn;
    int indexB;

    float timer;
    float randomNumber;

    float x;
    float x2;
    float x3;
    float x4;
    float x5;

    float y;
    float y2;
    float y3;
    float y4;
    float y5;

    Vector2 pos;
    public Transform rand;
    public Transform rand2;
    public Transform rand3;
    public Transform rand4;
    public Transform rand5;

    // Start is called before the first frame update
    void Start()
    {

        randomNumber = 50f;
        // Each rand transform is moved to a random point with x from -3 to 3 and y from -4 to 4,
        // and a balloon is created as a child of that transform.
        x = Random.Range(-3f, 3f);
        y = Random.Range(-4f, 4f);

        pos = new Vector2(x, y);
        rand.position = pos;
        Instantiate(balloon, rand);

        x2 = Random.Range(-3f, 3f);
        y2 = Random.Range(-4f, 4f);

        pos = new Vector2(x2, y2);
        rand2.position = pos;
        Instantiate(balloon, rand2);

        x3 = Random.Range(-3f, 3f);
        y3 = Random.Range(-4f, 4f);

        pos = new Vector2(x3, y3);
        rand3.position = pos;
        Instantiate(balloon, rand3);

        x4 = Random.Range(-3f, 3f);
        y4 = Random.Range(-4f, 4f);

        pos = new Vector2(x4, y4);
        rand4.position = pos;
        Instantiate(balloon, rand4);

        x5 = Random.Range(-3f, 3f);
        y5 = Random.Range(-4f, 4f);

        pos = new Vector2(x5, y5);
        rand5.position = pos;
        Instantiate(balloon, rand5);

    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (timer > 1f)
        {
            randomNumber = Random.Range(0, 50);

            timer = 0;
        }
        
        // randomNumber starts at 50 and is set back to 50 after each spawn, so at most one balloon
        // spawns per draw and none before the first draw; spawn must not be empty.
        if(randomNumber < 15f)
        {
            indexB = Random.Range(0, spawn.Length);
            actualSpawn = spawn[indexB];

            Instantiate(balloon, actualSpawn.transform);

            randomNumber = 50f;
        }
    }
}
