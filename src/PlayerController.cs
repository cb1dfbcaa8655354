/*
 * Drives the bike. While the state is GAME, the mouse button is held and at least one wheel is
 * grounded, each physics step pushes it right by throttleForce. Die stops the bike, plays the
 * death particles and one second later returns to the menu through GC.SetMenuFromPause.
 * groundedWheels and isDead are statics that Start resets.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    public static int groundedWheels;
    public static bool isDead;

    [Header ("Managers")]
    public GameController GC;
    public ParticleSystemManager PSM;

    [Header ("Throttle")]
    public float throttleForce;

    Rigidbody2D rb;

    void Start () {
        rb = GetComponent<Rigidbody2D> ();
        groundedWheels = 0;
        isDead = false;
    }

    void FixedUpdate () {

        if (GameController.gameState == GameController.GameState.GAME && Input.GetMouseButton (0) && groundedWheels > 0) {
            rb.AddForce (Vector2.right * throttleForce);
        }

    }

    void OnTriggerEnter2D (Collider2D other) {

        if (other.tag == "Gem") {
            other.GetComponent<GemBehavior> ().ActivateParticles ();
        }

    }

    public void Die () {

        isDead = true;
        GameController.gameState = GameController.GameState.DEAD;
        rb.velocity = Vector2.zero;

        PSM.PlayDieParticleSystems ();

        // BackToMenu is called by name, so renaming that method breaks the return.
        Invoke ("BackToMenu", 1f);
    }

    void BackToMenu () {

        PSM.StopDieParticleSystems ();
        isDead = false;

        GC.SetMenuFromPause ();
    }
}
