using UnityEngine;

public class destroy : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Removes this object five seconds after it appears.
        Destroy(gameObject, 5);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
