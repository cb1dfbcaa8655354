/*
 * Runs the bike shop. Each child of this object is one bike entry, and its index in the array is
 * also its save slot. Saved purchases hide each bought bike's lock. Clicking a bike icon copies
 * its sprite to the player. Buying spends gems to unlock a random locked bike, then saves the
 * gems, the purchase and the stats. Index 0 is never treated as locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BikesShopManager : MonoBehaviour {

    [Header ("Managers")]
    public PlayerPrefsManager PPM;
    public StatsManager SM;
    SoundsManager SNM;

    [Header ("Player Sprite")]
    public SpriteRenderer PlayerSprite;

    [Header ("Purchase Bike Button")]
    public int bikePrice;
    public CanvasGroup NewBikePanel;
    public Image NewBikeImage;

    [Header ("Storing the Bikes")]
    private GameObject[] Bikes;
    /// <summary>
    /// Defaults to 0, so the first bike counts as selected until another is chosen.
    /// </summary>
    private int           mLastBikeIndex;

    void Start () {
        SNM = GameObject.FindGameObjectWithTag ("SoundsManager").GetComponent<SoundsManager> ();

        PPM.SaveThemePurchased (0);

        Bikes = new GameObject[this.transform.childCount];
        
        // These delays keep the order fixed: AddListeners and LoadPrefValues both read the array
        // that PopulateBikesArray fills.
        Invoke ("PopulateBikesArray", 0.06f);
        Invoke ("AddListeners", 0.07f);
        Invoke ("LoadPrefValues", 0.08f);

        DisableNewBikeCG ();

    }

    void PopulateBikesArray () {
        for (int cI = 0; cI < Bikes.Length; cI++) {
            Bikes[cI] = this.transform.GetChild (cI).gameObject;
        }
    }

    void AddListeners () {
        int cI = 0;
        foreach (GameObject LoopBike in Bikes) {
            // Copied on each pass so every lambda keeps its own index; capturing cI would give all
            // buttons its final value.
            int _cI = cI++;

            LoopBike.transform.GetChild (1).GetComponent<Button> ().onClick.AddListener (() => { SetBikeSprite (_cI); });

        }
    }

    public void LoadPrefValues () {
        for (int cI = 0; cI < Bikes.Length; cI++) {
            if (PPM.LoadBikePurchased (cI) == 1) {
                // Child 4 acts as the lock overlay; HasLockedBike and TryPurchaseBike read its
                // active state.
                Bikes[cI].transform.GetChild (4).gameObject.SetActive (false);
                Bikes[cI].transform.GetChild (1).GetComponent<Image> ().color = Color.white;
            }
        }
    }

    /// <summary>
    /// Does nothing when the current bike is clicked again. Otherwise it whitens child images 2 and
    /// 3 on the new bike and greys them (69 of 255 per channel) on the previous one.
    /// </summary>
    void SetBikeSprite (int index) {

        if (mLastBikeIndex == index) {
            return;
        }

        PlayerSprite.sprite = Bikes[index].transform.GetChild (1).GetComponent<Image> ().sprite;

        Bikes[index].transform.GetChild (2).GetComponent<Image> ().color = Color.white;
        Bikes[index].transform.GetChild (3).GetComponent<Image> ().color = Color.white;

        Bikes[mLastBikeIndex].transform.GetChild (2).GetComponent<Image> ().color = new Color (69f / 255f, 69f / 255f, 69f / 255f);
        Bikes[mLastBikeIndex].transform.GetChild (3).GetComponent<Image> ().color = new Color (69f / 255f, 69f / 255f, 69f / 255f);

        mLastBikeIndex = index;
    }

    bool HasLockedBike () {
        for (int cI = 1; cI < Bikes.Length; cI++) {
            Transform lockTransform = Bikes[cI].transform.GetChild (4);
            if (lockTransform != null && lockTransform.gameObject.activeSelf) {
                return true;
            }
        }
        return false;
    }

    public void TryPurchaseBike () {
        if (PPM.LoadGems () >= bikePrice) {

            // This check stops the loop below from redrawing forever when no bike from index 1 up
            // is still locked.
            if (!HasLockedBike ()) {
                return;
            }

            // The upper bound is excluded, so picks run from 1 to Length-1. A pick is redrawn
            // until it lands on a locked bike; with 5 bikes and only bike 3 locked, draws repeat
            // until 3 comes up.
            int randomIndex = UnityEngine.Random.Range (1, Bikes.Length);
            bool bikeUnlocked = false;

            while (!bikeUnlocked) {

                if (Bikes[randomIndex].transform.GetChild (4) != null && Bikes[randomIndex].transform.GetChild (4).gameObject.activeSelf) {
                    Bikes[randomIndex].transform.GetChild (4).gameObject.SetActive (false);
                    Bikes[randomIndex].transform.GetChild (1).GetComponent<Image> ().color = Color.white;

                    // Charges the shared static gem total and saves it right away.
                    GameController.GEMS -= bikePrice;
                    PPM.SaveGems (GameController.GEMS);

                    PPM.SaveBikePurchased (randomIndex);

                    StatsManager.unlockedBikes++;

                    SM.SaveStats ();

                    NewBikeImage.sprite = Bikes[randomIndex].transform.GetChild (1).GetComponent<Image> ().sprite;
                    NewBikeImage.SetNativeSize ();

                    EnableCG (NewBikePanel);

                    SetBikeSprite (randomIndex);

                    SNM.PlayUnlockedSound ();

                    bikeUnlocked = true;

                }
                else {
                    randomIndex = UnityEngine.Random.Range (1, Bikes.Length);
                }
            }

        }

    }

    public void DisableNewBikeCG () {
        DisableCG (NewBikePanel);
    }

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

    void Update () {

    }
}
