/*
 * Ends the tutorial: in the TUTORIAL state, the first press of the mouse button starts the game
 * through GC.SetGame.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

    public enum tutoPhase { THROTTLE };
    public static tutoPhase tutorialPhase;

    [Header ("Game Controller")]
    public GameController GC;

    void Update () {

        if (GameController.gameState == GameController.GameState.TUTORIAL && Input.GetMouseButtonDown (0)) {
            GC.SetGame ();
        }

    }
}
