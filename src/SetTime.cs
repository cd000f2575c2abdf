/*
 * Writes the stored best time into this object's Text as minutes:seconds. Awake caches the Text
 * and the highscore component on "highscoretracker", whose Tminute and Tseconds serve as defaults
 * when the BESTMINUTES or BESTSECONDS key is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetTime : MonoBehaviour
{
    highscore highscore;

    Text text;

    void Awake() {
      text = GetComponent<Text>();

      highscore = GameObject.Find("highscoretracker").GetComponent<highscore>();
    }

  

    // Start is called before the first frame update
    void Start()
    {
      // The branches split on minutes zero or positive and seconds below 10 or not, padding
      // seconds to two digits: 2 and 7 give "2:07", 0 and 42 give "0:42"; negative minutes match
      // none.
      if(PlayerPrefs.GetInt("BESTSECONDS",  highscore.Tseconds) < 10 && PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) == 0) {
        text.text = "0:0" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds).ToString();
      }
      if(PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) > 9 && PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) == 0) {
        text.text = "0:" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds).ToString();
      }
      if(PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) > 0 && PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) < 10) {
        text.text = PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute).ToString() + ":0" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds);
      }
      if(PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute) > 0 && PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds) > 9) {
        text.text = PlayerPrefs.GetInt("BESTMINUTES", highscore.Tminute).ToString() + ":" + PlayerPrefs.GetInt("BESTSECONDS", highscore.Tseconds);
      }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
