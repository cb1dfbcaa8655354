using UnityEngine;

public class ThemesShopManager : MonoBehaviour {

    //Road colour of the default theme.
    public static Color ROADSCOLOR = new Color (96f / 255f, 125f / 255f, 139f / 255f);

}
