/*
 * Loops fourteen sprites on this Image, one for each 0.1 seconds of accumulated time, then starts
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class animationScript: MonoBehaviour
{
    private Image main;
    public Sprite s0, s1, s2, s3, s4, s5, s6, s7, s8, s9, s10, s11,s12,s13;
    private float timer;
    // Start is called before the first frame update
    void Start()
    {
        main = GetComponent<Image>();
        
      
    }
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // The checks run in order and each later one overwrites the sprite, so the highest
        // threshold passed wins. For example, a timer of 0.55 passes 0.1 to 0.5 and ends on s4.
        if (timer > 0.1)
        {
            main.sprite = s0;
        } 
        if (timer > 0.2)
        {
            main.sprite = s1;
        } 
        if(timer > 0.3)
        {
            main.sprite = s2;
        }
        if (timer > 0.4)
        {
            main.sprite = s3;
        }
        if (timer > 0.5)
        {
            main.sprite = s4;
        }
        if (timer > 0.6)
        {
            main.sprite = s5;
        }
        if (timer > 0.7)
        {
            main.sprite = s6;
        }
        if (timer > 0.8)
        {
            main.sprite = s7;
        }
        if (timer > 0.9)
        {
            main.sprite = s8;
        }
        if (timer > 1.0)
        {
            main.sprite = s9;
        }
        if (timer > 1.1)
        {
            main.sprite = s10;
        }
        if (timer > 1.2)
        {
            main.sprite = s11;
        } if (timer > 1.3)
        {
            main.sprite = s12;
        } if (timer > 1.4)
        {
            // Resetting here means s13 shows only until the next frame. For the first 0.1 seconds
            // of each loop, the previous sprite stays on screen.
            main.sprite = s13;
            timer = 0;
        }
    }


}
