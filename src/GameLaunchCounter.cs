/*
 * Counts launches: each Awake reads TimesLaunched (0 if never saved), adds one, saves it back and
 * keeps the new count in launchCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLaunchCounter : MonoBehaviour
{
    void Awake()
    {
        launchCount = PlayerPrefs.GetInt("TimesLaunched", 0);
        launchCount = launchCount + 1;
        PlayerPrefs.SetInt("TimesLaunched", launchCount);
    }
    public int launchCount;
}
