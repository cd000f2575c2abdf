/*
 * Switches the pin's Animator between a max-charge state and a normal state by comparing
 * BodyThrust's thrust on "Body" with 1000 every frame.
 */
using UnityEngine;

public class PinAnimationControl : MonoBehaviour
{
    private BodyThrust body;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        body = GameObject.Find("Body").GetComponent<BodyThrust>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(body.thrust > 1000)
        {
            // Both bools are set together, so after each frame exactly one of them is true.
            anim.SetBool("MaxCharge", true);
            anim.SetBool("Normal",false);
        } else
        {
            anim.SetBool("MaxCharge", false);
            anim.SetBool("Normal",true);
        }
    }
}
