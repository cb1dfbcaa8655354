/*
 * A pickup gem. ActivateParticles plays a sound, hides the sprite, plays the particles and adds
 * one to the shared gem total. It then destroys the object two seconds later.
 */
using UnityEngine;

public class GemBehavior : MonoBehaviour {

    ParticleSystem thisParticleSystem;
    SpriteRenderer thisSpriteRenderer;

    bool collided;

    SoundsManager SM;

    void Start () {
        SM = GameObject.FindGameObjectWithTag ("SoundsManager").GetComponent<SoundsManager> ();
        thisParticleSystem = GetComponentInChildren<ParticleSystem> ();
        thisSpriteRenderer = GetComponent<SpriteRenderer> ();
    }

    // Update is called once per frame
    void Update () {

    }

    public void ActivateParticles () {

        // This flag stops repeat calls during those two seconds from counting the gem again.
        if (!collided) {
            collided = true;

            SM.PlayGemSound ();

            thisSpriteRenderer.enabled = false;

            thisParticleSystem.Play ();

            GameController.GEMS++;

            Invoke ("DestroyGem", 2.0f);
        }

    }

    void DestroyGem () {
        Destroy (this.gameObject);
    }
}
