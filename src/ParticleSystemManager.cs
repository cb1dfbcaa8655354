/*
 * Starts or stops all the particle systems in DieParticleSystems together; an empty array does
 * nothing.
 */
using UnityEngine;

public class ParticleSystemManager : MonoBehaviour {

    [Header("Particles Systems")]
    public ParticleSystem[] DieParticleSystems;

    void Start () {

    }

    void Update () {

    }

    public void PlayDieParticleSystems () {
        for(int ii = 0; ii < DieParticleSystems.Length; ii++) {
            DieParticleSystems[ii].Play();
        }
    }

    public void StopDieParticleSystems () {
        for(int ii = 0; ii < DieParticleSystems.Length; ii++) {
            DieParticleSystems[ii].Stop();
        }
    }

}
