/*
 * Acts as the game's state machine. It holds a static gameState that other scripts read, plus
 * static score, best score and gem counters shared with the shop, gems and camera. Each Set method
 * changes the state, swaps the visible canvas group and saves what that screen needs. Update then
 * scores the run, saves gems or refreshes shop texts, depending on the state.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    public enum GameState { MENU, SHOP, GAME, SETTINGS, PAUSE, STATS, DEAD, TUTORIAL };
    public static GameState gameState;

    [Header ("Controllers / Managers")]
    public CanvasManager CM;
    public ChunkManager ChM;
    public FunnyFactsController FFC;
    TextManager TM;
    PlayerPrefsManager PPM;

    [Header ("Player Values")]
    public Transform PlayerInitialPos;
    GameObject Player;

    [Header ("Score Management")]
    public static int SCORE;
    public static int bestScore;
    public static int GEMS;
    int previousGEMS;

    /// <summary>
    /// Seven fixed colours; SetGame tints the player's material with one of them at random on every
    /// call.
    /// </summary>
    static Color[] sBikeColours = new Color[] { new Color (255f / 255f,  235f / 255f,  59f / 255f), new Color (255f / 255f,  193f / 255f,  7f / 255f), new Color (255f / 255f, 152f / 255f, 0), new Color (255f / 255f,   87f / 255f,  34f / 255f), new Color (244f / 255f,  67f / 255f,  54f / 255f), new Color (233f / 255f,  30f / 255f,  99f / 255f), new Color (121f / 255f,  85f / 255f,  72f / 255f) };
    void Start () {

        TM = GetComponent<TextManager> ();
        PPM = GetComponent<PlayerPrefsManager> ();

        Player = GameObject.FindGameObjectWithTag ("Player");

        Invoke ("SetTimeScale", 0.5f);

        SCORE = 0;

        // Loaded before SetMenu so the menu texts can show the saved values.
        bestScore = PPM.LoadBestScore ();

        GEMS = PPM.LoadGems ();

        SetMenu ();
    }

    public void SetMenu () {

        gameState = GameState.MENU;

        CM.SetMenuCG ();

        TM.UpdateMenuTexts ();

    }

    /*
     * Chanve state to Game
     * 
     */

    public void SetGame () {


        //Reset Bike Color
        Player.GetComponent<Renderer> ().material.color = sBikeColours[Random.Range(0, sBikeColours.Length)];

        // The first call ever sets the first-launch flag and opens the tutorial with time frozen.
        // Later calls start a run at 1.3 times speed with the score reset.
        if (PlayerPrefs.GetInt ("FIRSTLAUNCH") == 1) {

            gameState = GameState.GAME;

            CM.SetGameCG ();

            SCORE = 0;

            Time.timeScale = 1.3f;


        }
        else {

            PlayerPrefs.SetInt ("FIRSTLAUNCH", 1);

            gameState = GameState.TUTORIAL;
            TutorialManager.tutorialPhase = TutorialManager.tutoPhase.THROTTLE;
            CM.SetTutorialCG ();

            Time.timeScale = 0f;

        }



    }

    void TimeScaleOne () {
        Time.timeScale = 1.3f;
    }

    public void SetShop () {

        gameState = GameState.SHOP;

        CM.SetShopCG ();

        PPM.SaveGems (GEMS);

    }

    public void SetSettings () {

        gameState = GameState.SETTINGS;

        CM.SetSettingsCG ();

    }

    public void SetStats () {

        gameState = GameState.STATS;

        CM.SetStatsCG ();

    }

    public void SetPause () {

        gameState = GameState.PAUSE;

        CM.SetPauseCG ();

    }

    public void SetMenuFromPause () {

        gameState = GameState.MENU;

        CM.SetMenuCG ();

        ResetPlayerAndRoad ();

        TM.UpdateMenuTexts ();

        // Best score and gems are written to prefs when leaving a paused run.
        PPM.SaveBestScore (bestScore);
        PPM.SaveGems (GEMS);

        FFC.NewFunnyFact ();

    }

    void SetTimeScale () {
    }

    void Update () {

        if (gameState == GameState.MENU) {

            if (Input.GetKeyDown (KeyCode.Escape)) {
                ExitApp ();
            }

            // A tilted player on the menu is put back at the start position and angle.
            if (Player.transform.localEulerAngles != Vector3.zero) {
                Player.transform.position = PlayerInitialPos.position;
                Player.transform.localEulerAngles = Vector3.zero;

            }

        }

        else if (gameState == GameState.GAME) {

            // Score is the player's x divided by 3, truncated; x of 10 gives 3. It never drops
            // while positive. It resets to 0 when the result truncates to 0 or below, as with x of
            // 2.9 or any negative x.
            if ((int)(Player.transform.position.x / 3f) > 0 && SCORE <= (int)(Player.transform.position.x / 3f)) {
                SCORE = (int)(Player.transform.position.x / 3f);
            }
            else if ((int)(Player.transform.position.x / 3f) <= 0) {
                SCORE = 0;
            }

            bestScore = SCORE > bestScore ? SCORE : bestScore;

            // Saves gems only on frames where the total has changed since the last save.
            if (previousGEMS != GEMS) {
                PPM.SaveGems (GEMS);
                previousGEMS = GEMS;
            }

        }

        else if (gameState == GameState.SHOP) {

            // Refreshes the shop texts every frame while the shop is open.
            TM.UpdateShopTexts ();

        }

    }

    public void ResetPlayerAndRoad () {

        Player.transform.position = PlayerInitialPos.position;
        Player.transform.localEulerAngles = Vector3.zero;

        ChM.ResetRoad ();

    }

    public void ExitApp () {
        Application.Quit ();
    }

}
