/*
 * Saves and loads the best score, the gem count and purchase flags in PlayerPrefs, each under its
 * own key. A bike's key is "BIKE_" plus its index, and a bought one holds 1. A key never set reads
 * as 0, so an unbought bike loads as 0.
 */
using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour {

    public int LoadBestScore () {
        return PlayerPrefs.GetInt ("BESTSCORE");
    }

    public void SaveBestScore (int bestScore) {
        PlayerPrefs.SetInt ("BESTSCORE", bestScore);
    }

    public int LoadGems () {
        return PlayerPrefs.GetInt ("GEMS");
    }

    public void SaveGems (int gems) {
        PlayerPrefs.SetInt ("GEMS", gems);
    }

    public int LoadBikePurchased (int index) {
        return PlayerPrefs.GetInt ("BIKE_" + index);
    }

    public void SaveBikePurchased (int index) {
        PlayerPrefs.SetInt ("BIKE_" + index, 1);
    }

    public void SaveThemePurchased (int index) {
        PlayerPrefs.SetInt ("THEME_" + index, 1);
    }
}
