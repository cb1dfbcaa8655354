/*
 * Fills texts from GameController's statics. The game score is copied every frame while the state
 * is GAME, but the menu and shop texts change only when UpdateMenuTexts or UpdateShopTexts is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour {

    [Header ("Menu Texts")]
    public Text T_Menu_BestScore;
    public Text T_Menu_Gems;

    [Header ("Game Texts")]
    public Text T_Game_Score;

    [Header ("Shop Texts")]
    public Text T_Shop_Gems;

    void Update () {

        if (GameController.gameState == GameController.GameState.GAME) {
            T_Game_Score.text = GameController.SCORE.ToString ();
        }

    }

    public void UpdateMenuTexts () {
        T_Menu_BestScore.text = "BEST : " + GameController.bestScore;
        T_Menu_Gems.text = "GEMS : " + GameController.GEMS;
    }

    public void UpdateShopTexts () {
        T_Shop_Gems.text = "GEMS : " + GameController.GEMS;
    }
}
