/*
 * Switches UI screens. Each public Set method hides all seven canvas groups, then shows one, so
 * only one screen is visible and clickable at a time.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour {

    [Header ("Canvas Groups")]
    public CanvasGroup MENU_CG;
    public CanvasGroup SHOP_CG;
    public CanvasGroup GAME_CG;
    public CanvasGroup PAUSE_CG;
    public CanvasGroup SETTINGS_CG;
    public CanvasGroup STATS_CG;

    [Header("Tutorial")]
    public CanvasGroup TUTORIAL_CG;

    void Start () {

    }

    void Update () {

    }

    public void SetTutorialCG() {
        DisableAllCG ();

        EnableCG (TUTORIAL_CG);
    }

    public void SetMenuCG () {

        DisableAllCG ();

        EnableCG (MENU_CG);

    }

    public void SetShopCG () {

        DisableAllCG ();

        EnableCG (SHOP_CG);

    }

    public void SetGameCG () {

        DisableAllCG ();

        EnableCG (GAME_CG);

    }

    public void SetSettingsCG () {

        DisableAllCG ();

        EnableCG (SETTINGS_CG);
    }

    public void SetPauseCG () {

        DisableAllCG ();

        EnableCG (PAUSE_CG);

    }

    public void SetStatsCG () {

        DisableAllCG ();

        EnableCG (STATS_CG);
    }

    /// <summary>
    /// A shown group needs alpha, interactable and blocksRaycasts all on. DisableCG turns all three
    /// off, so a hidden screen neither draws nor catches clicks.
    /// </summary>
    void EnableCG (CanvasGroup cg) {
        cg.alpha = 1f;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    void DisableCG (CanvasGroup cg) {
        cg.alpha = 0f;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    /// <summary>
    /// Lists every group field, so a new screen has to be added here or it will stay visible under
    /// the others.
    /// </summary>
    void DisableAllCG () {

        DisableCG (MENU_CG);
        DisableCG (SHOP_CG);
        DisableCG (GAME_CG);
        DisableCG (SETTINGS_CG);
        DisableCG (PAUSE_CG);
        DisableCG (STATS_CG);
        DisableCG (TUTORIAL_CG);
    }

}
