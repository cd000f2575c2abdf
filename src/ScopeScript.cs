/*
 * Tints a flash sprite toward a colour chosen from the saved SLOT01 setting while the Body
 * object's thrust is above 500, and clears it to transparent otherwise.
 */
using UnityEngine;

public class ScopeScript : MonoBehaviour
{
    BodyThrust bodyScript;

    public Color transparent;
    public Color red;
    public Color green;
    public Color yellow;
    public Color purple;

    Color selectedColour;
    SpriteRenderer flash;
    float timer;

    public int slot01Int;
    // Start is called before the first frame update
    void Start()
    {
        bodyScript = GameObject.Find("Body").GetComponent<BodyThrust>();

        flash = GetComponent<SpriteRenderer>();
        flash.color = transparent;

        slot01Int = PlayerPrefs.GetInt("SLOT01", 0);

        // Only 0 to 3 choose a colour; any other saved value leaves selectedColour at its default.
        if (slot01Int == 0)
        {
            selectedColour = red;
        }

        if (slot01Int == 1)
        {
            selectedColour = green;
        }

        if (slot01Int == 2)
        {
            selectedColour = yellow;
        }

        if (slot01Int == 3)
        {
            selectedColour = purple;
        }
    }

    // Update is called once per frame
    void Update()
    {
     
        timer += Time.deltaTime;

        // For the first three seconds the colour is reset before the thrust check. Any lerp in
        // that window therefore starts from transparent every frame and stays close to it.
        if(timer < 3f)
        {
            flash.color = transparent;
        }
        
        if(bodyScript.thrust > 500f)
        {
            flash.color = Color.Lerp(flash.color, selectedColour, Time.deltaTime);
        }
        else
        {
            flash.color = transparent;
        }
    }
}
