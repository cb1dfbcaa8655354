/*
 * Gives a road chunk its length, which ChunkManager reads. The chunk destroys itself once it falls
 * 20 units behind the player, unless it is named Chunk_0.
 */
using UnityEngine;

public class ChunkCaracs : MonoBehaviour {

    public float size;
    GameObject Player;

    void Start () {
        Player = GameObject.FindGameObjectWithTag ("Player");
    }

    void Update () {

    }

    void FixedUpdate () {

        if (this.transform.name != "Chunk_0") {
            if (this.transform.position.x < Player.transform.position.x - 20f) {
                Destroy (this.gameObject);
            }
        }

    }
}
