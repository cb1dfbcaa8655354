/*
 * Builds an endless road from chunk prefabs placed end to end. activeChunk is always the last
 * chunk placed, and Chunks[0] is never spawned because draws start at index 1.
 */
using UnityEngine;

public class ChunkManager : MonoBehaviour {

    [Header ("Initial Values")]
    public int initialChunksAmount;

    [Header ("Player")]
    public GameObject Player;

    [Header ("Chunk Array")]
    public GameObject[] Chunks;
    int chunksAmount;

    GameObject activeChunk;

    void Start () {

        chunksAmount = Chunks.Length;

        activeChunk = Chunks[0];

        // The road is built only once the first-launch flag is set; GameController sets it when
        // the tutorial starts.
        if (PlayerPrefs.GetInt ("FIRSTLAUNCH") == 1) {
            ResetRoad ();
        }

    }

    void Update () {

        if (PlayerPrefs.GetInt ("FIRSTLAUNCH") == 1 && GameController.gameState == GameController.GameState.GAME) {
            // Spawns a chunk once the player comes within 20 units of the last chunk's centre.
            if (Player.transform.position.x > activeChunk.transform.position.x - 20f) {
                SpawnChunk ();
            }
        }

    }

    void SpawnChunk () {

        int randomIndex = UnityEngine.Random.Range (1, chunksAmount);

        // Places the chunks edge to edge: last centre plus half of each size. For example, last at
        // 0 with size 20 and a new size of 10 gives 25.
        float x = (activeChunk.transform.position.x + (activeChunk.GetComponent<ChunkCaracs> ().size / 2f)) + Chunks[randomIndex].GetComponent<ChunkCaracs> ().size / 2f;

        Vector2 pos = new Vector2 (x, 0f);

        GameObject newChunk = Instantiate (Chunks[randomIndex], pos, Quaternion.identity, this.transform);

        for (int roadChunkIndex = 0; roadChunkIndex < newChunk.transform.childCount; roadChunkIndex++) {

            if (newChunk.transform.GetChild (roadChunkIndex).tag == "Road") {
                // Only children tagged Road take the current theme colour.
                newChunk.transform.GetChild (roadChunkIndex).GetComponent<SpriteRenderer> ().color = ThemesShopManager.ROADSCOLOR;
            }

        }

        activeChunk = newChunk;

    }

    public void ResetRoad () {

        //Destroy all childs but the first one.
        for (int destroyI = 1; destroyI < this.transform.childCount; destroyI++) {
            // Destroy takes effect at the end of the frame, so childCount and the indices stay
            // fixed during this loop.
            Destroy (this.transform.GetChild (destroyI).gameObject);
        }

        activeChunk = this.transform.GetChild (0).gameObject;

        for (int i = 0; i < initialChunksAmount; i++) {
            SpawnChunk ();
        }

    }

}
