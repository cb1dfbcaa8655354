/*
 * Keeps the unlocked-bike count in a static that Start loads from PlayerPrefs. Callers change
 * unlockedBikes, then call SaveStats to store it and refresh the stats text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsManager : MonoBehaviour {

    [Header ("Stats Texts")]
    public Text T_Unlocked_Bikes;

    public static int unlockedBikes;

    void Start () {
        unlockedBikes = PlayerPrefs.GetInt ("UNLOCKEDBIKES");
        UpdateStatsTexts ();
    }

    public void SaveStats () {
        PlayerPrefs.SetInt ("UNLOCKEDBIKES", unlockedBikes);
        UpdateStatsTexts ();
    }

    void UpdateStatsTexts () {
        T_Unlocked_Bikes.text = "UNLOCKED BIKES : " + unlockedBikes;
    }
}
