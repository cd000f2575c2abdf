/*
 * Drives a spike projectile that feeds the combo and powerup state kept on the PinTipDeleter found
 * on "PinTip". Update picks the powerup prefab matching the SLOT02 selection each frame. Hitting
 * an enemy or a MysteryBalloon bumps the combo the same way; a balloon also starts the Powerup
 * coroutine and grants or refreshes powerups at once. Unless saw is set, the spike is removed on
 * any of these hits or on a wall or top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

 public class SpikesLiveMain : MonoBehaviour {
     PinTipDeleter deleter;
     GameObject powerupSpikes;
     [Header(".....................................SpikesVisual.....................................")]
     public GameObject powerupSpikes01;
     public GameObject powerupSpikes02;
     public GameObject powerupSpikes03;
     public GameObject powerupSpikes04;
     public int slot02Int;
     public bool saw;

 // Start is called before the first frame update
    void Start()
    {
        deleter = GameObject.Find("PinTip").GetComponent<PinTipDeleter>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reading SLOT02 every frame keeps powerupSpikes in step with the shop; powerupSpikes
        // stays null until this first runs, and a value outside 0..3 keeps the previous choice.
        slot02Int = PlayerPrefs.GetInt("SLOT02", 0);
        
        if(slot02Int == 0) {
        powerupSpikes = powerupSpikes01;
        }
        if(slot02Int == 1) {
        powerupSpikes = powerupSpikes02;
        }
        if(slot02Int == 2) {
            powerupSpikes = powerupSpikes03;
        }
        if(slot02Int == 3) {
            powerupSpikes = powerupSpikes04;
        }
    }
        void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.CompareTag("enemy")) {
            // As in PinTipDeleter, hit is tested before it is set, so only a pop within the
            // combo window raises the multiplier.
                    if (deleter.hit == true) {
                      deleter.multiplier += 1;
                      }
            deleter.hit = true;
                  deleter.multiText.color = deleter.color_2;
                    deleter.fadetimer = 0;
                     deleter.hitTimer = 0;

                  // Disabling the collider first stops further hits during the 0.1 s before the
                  // destroy; with saw set the spike survives and can keep colliding.
                  if (saw == false) {
                  gameObject.GetComponent<BoxCollider2D>().enabled = false;
                  Destroy(gameObject, 0.1f);
                      }
                  // Both checks run, so a multiplier of 8 or more ends on bigWinFlash while 5 to 7
                  // gets colourFlash.
                  if (deleter.multiplier > 4) {
                    deleter.multiFlash.color = deleter.colourFlash;
                    }
                  if (deleter.multiplier > 7) {
                    deleter.multiFlash.color = deleter.bigWinFlash;
                    }
      }
           if (coll.gameObject.CompareTag("MysteryBalloon")) {
                   if (deleter.hit == true) {
                    deleter.multiplier += 1;
                  }
            deleter.hit = true;
                   deleter.multiText.color = deleter.color_2;
                deleter.fadetimer = 0;
                deleter.hitTimer = 0;
                  if (saw == false) {
                  gameObject.GetComponent<BoxCollider2D>().enabled = false;
                  Destroy(gameObject, 0.2f);
                  }
                  if (deleter.multiplier > 4) {
                    deleter.multiFlash.color = deleter.colourFlash;
                  }
                  if (deleter.multiplier > 7) {
                    deleter.multiFlash.color = deleter.bigWinFlash;
                  }

                     // The coroutine runs up to its first wait right away, so its first roll sees
                     // the powerup state from before the checks below change it.
                     StartCoroutine("Powerup");


                      // These checks run in order and are not exclusive: if scope was off with
                      // spikes live and saw on, the second turns scope on and the fourth then also
                      // matches, resetting scopeCounter again and playing the scope sound.
                      if(deleter.spikesLive == null && deleter.scopeAttachment.activeSelf == true && deleter.body.saw.activeSelf == true) {
                          Instantiate(powerupSpikes);
                      }

                      if(deleter.scopeAttachment.activeSelf == false && deleter.spikesLive != null && deleter.body.saw.activeSelf == true) {
                          deleter.scopeAttachment.SetActive(true);
                          GameObject.Find("Main").GetComponent<Main>().scopeCounter = 0;
                          
                      }

                      if(deleter.scopeAttachment.activeSelf == true && deleter.spikesLive != null && deleter.body.saw.activeSelf == false) {
                          deleter.body.saw.SetActive(true);
                      }
 
                      if(deleter.scopeAttachment.activeSelf == true && deleter.spikesLive != null && deleter.body.saw.activeSelf == true) {
                          GameObject.Find("Main").GetComponent<Main>().scopeCounter = 0;
                          GameObject.Find("ScopeAttachment").GetComponent<AudioSource>().Play();
                          
                      }


                      
      }
       // Leaving the play area removes the spike at once unless saw is set.
       if (coll.gameObject.CompareTag("wall") || coll.gameObject.CompareTag("top")) {
            
                  if (saw == false) {
                  Destroy(gameObject);
                  }
                  
      }

     }

     IEnumerator Powerup () {
      if(deleter.body.saw.activeSelf == true){
        // Random.Range with int bounds excludes the max, so this yields 1 or 2; the one with 1 and
        // 4 further down yields 1 to 3.
        int sawactiverand = Random.Range(1,3); //1 = Spikes, 2 = Scope
        yield return new WaitForSeconds(0.1f);
                if(sawactiverand == 1) {
                    Instantiate(powerupSpikes);
                }
                if(sawactiverand == 2) {
                    deleter.scopeAttachment.SetActive(true);
                }
      }

     // Each block tests the state after the earlier blocks' changes: with only saw active, rolling
     // 2 turns on scope, so this block rolls again after another 0.1 s.
     if(deleter.scopeAttachment.activeSelf == true){
        int scoperand = Random.Range(1,3); //1 = Spikes, 2 = Saw
        yield return new WaitForSeconds(0.1f);
                if(scoperand == 1) {
                    Instantiate(powerupSpikes);
                }
                if(scoperand == 2) {
                    deleter.body.saw.SetActive(true);
                }
      }

      if(deleter.spikesLive != null){
        int spikesrand = Random.Range(1,3); //1 = Scope, 2 = Saw
        yield return new WaitForSeconds(0.1f);
                if(spikesrand == 1) {
                    deleter.scopeAttachment.SetActive(true);
                }
                if(spikesrand == 2) {
                    deleter.body.saw.SetActive(true);
                }
      }

     if(deleter.spikesLive == null && deleter.scopeAttachment.activeSelf == false && deleter.body.saw.activeSelf == false) {
        int mysteryrand = Random.Range(1,4);
        yield return new WaitForSeconds(0.1f);
                if(mysteryrand == 1) {
                    Instantiate(powerupSpikes);
                }
                if(mysteryrand == 2) {
                    deleter.scopeAttachment.SetActive(true);
                }
                if(mysteryrand == 3) {
                    deleter.body.saw.SetActive(true);
                }
     }

 }
 }
