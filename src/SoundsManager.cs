/*
 * Plays the gem or unlock clip once through its single AudioSource, without stopping a sound
 * already playing.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {

    [Header ("Audio")]
    public AudioSource AS;
    public AudioClip GemSound;
    public AudioClip UnlockedSound;

    public void PlayGemSound () {
        AS.PlayOneShot (GemSound);
    }

    public void PlayUnlockedSound () {
        AS.PlayOneShot (UnlockedSound);
    }
}
