/*
 * Follows the player with the camera. The x position keeps the offset taken at start, y eases
 * toward the player, and during play the orthographic size grows with the player's speed.
 */
using UnityEngine;

public class CameraBehavior : MonoBehaviour {

    GameObject Player;
    float initialDelta;

    [Header ("Camera values")]
    public float initialOrthoSize;

    void Start () {
        Player = GameObject.FindGameObjectWithTag ("Player");
        initialDelta = this.transform.position.x - Player.transform.position.x;
        initialOrthoSize = Camera.main.orthographicSize;

    }


    void Update () {

        Follow ();

        if (GameController.gameState == GameController.GameState.GAME) {
            ZoomControl ();
        }

    }

    void Follow () {

        Vector3 camPos = this.transform.position;

        camPos.x = Player.transform.position.x + initialDelta;
        // Moves 1% of the remaining gap each frame, so vertical tracking lags and smooths out
        // bumps.
        camPos.y = Mathf.Lerp (camPos.y, Player.transform.position.y, 0.01f);

        this.transform.position = camPos;

    }

    void ZoomControl () {

        // The target size is base plus half the speed. For example, base 5 at speed 6 aims for 8,
        // closing 1.5% of the gap each frame.
        Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, initialOrthoSize + Player.GetComponent<Rigidbody2D> ().velocity.magnitude / 2f, 0.015f);

    }

}
