/*
 * Previews one of four slot-0 items, chosen by a scroll index that is not saved anywhere. Awake
 * finds the four objects by name; Start hides all of them, and from then on Update keeps only the
 * one matching columnNumberSlot00 active, which is pin on the first frame because the index starts
 * at 0. The scroll methods step the index with wraparound and play the select clip.
 */
using UnityEngine;

public class Slot00 : MonoBehaviour
{
    GameObject pin;
    GameObject arrow;
    GameObject dagger;
    GameObject gun;

    GameObject selectPin;

    AudioSource m_audioSource; 
    public AudioClip buy;
    public AudioClip select;

    private int columnNumberSlot00;
    
    void Awake()
    {
        pin = GameObject.Find("Slot00_Pin");
        arrow = GameObject.Find("Slot00_Arrow");
        dagger = GameObject.Find("Slot00_Dagger");
        gun = GameObject.Find("Slot00_Gun");

        selectPin = GameObject.Find("pinSelect");

        m_audioSource = GetComponent<AudioSource>();

    }

    // Start is called before the first frame update
    void Start()
    {
        pin.SetActive(false);
        arrow.SetActive(false);
        dagger.SetActive(false);
        gun.SetActive(false);
        
    }

    // Update is called once per frame
    void Update()
    {
        if(columnNumberSlot00 == 0){
            pin.SetActive(true);
        }
        else{
            pin.SetActive(false);
        }
        if(columnNumberSlot00 == 1){
            arrow.SetActive(true);
        }
        else{
            arrow.SetActive(false);
        }
        if(columnNumberSlot00 == 2){
            dagger.SetActive(true);
        }
        else{
            dagger.SetActive(false);
        }
        if(columnNumberSlot00 == 3){
            gun.SetActive(true);
        }
        else{
            gun.SetActive(false);
        }
    }

    /// <summary>
    /// Wraps past 3 to 0, so four presses return to the starting item; ScrollDownSlot00 mirrors
    /// this, going from 0 to 3.
    /// </summary>
    public void ScrollUpSlot00(){
            columnNumberSlot00 ++;
            if(columnNumberSlot00 > 3){
                columnNumberSlot00 = 0;
            }
            m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }

    public void ScrollDownSlot00(){
            columnNumberSlot00 --;
            if(columnNumberSlot00 < 0){
                columnNumberSlot00 = 3;
            }
            m_audioSource.clip = select; 
            m_audioSource.PlayOneShot(select);
    }
}
