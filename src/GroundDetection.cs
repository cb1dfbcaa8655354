/*
 * Sits on a wheel and keeps PlayerController's shared count of wheels touching the road. It also
 * calls Die on the parent PlayerController when the wheel touches an enemy during play.
 */
using UnityEngine;

public class GroundDetection : MonoBehaviour {

    /// <summary>
    /// Makes sure this wheel adds at most one to the count. OnCollisionStay2D adds it if Enter
    /// missed the contact, and Exit takes it back off.
    /// </summary>
    bool alreadyGrounded;
    bool isDead;

    void Start () {

        alreadyGrounded = false;

    }

    void Update () {

    }

    void OnCollisionEnter2D (Collision2D collision) {

        if (collision.transform.tag == "Road" && !alreadyGrounded) {
            PlayerController.groundedWheels++;
            alreadyGrounded = true;

        }

        else if(collision.transform.tag == "Enemy" && !PlayerController.isDead && GameController.gameState == GameController.GameState.GAME) {
            Debug.Log("Dead");
            GetComponentInParent<PlayerController>().Die();
        }

    }

    void OnCollisionStay2D (Collision2D collision) {
        if (collision.transform.tag == "Road" && !alreadyGrounded) {
            PlayerController.groundedWheels++;
            alreadyGrounded = true;

        }

    }

    void OnCollisionExit2D (Collision2D collision) {

        if (collision.transform.tag == "Road" && alreadyGrounded) {
            PlayerController.groundedWheels--;
            alreadyGrounded = false;

        }

    }
}
