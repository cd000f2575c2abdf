using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles between two sprites in a two-second loop.
/// </summary>
public class Slot02Animation : MonoBehaviour
{
    Image main;

    public Sprite s0;
    public Sprite s1;
    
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
      // s0 shows from 0.1 s to 1 s and s1 from 1 s to 2 s, then the timer restarts.
      if(timer > 0.1){
        main.sprite = s0;
      }
      if(timer > 1){
        main.sprite = s1;
      }
      if(timer > 2){
        timer = 0;
      }
    }
}
