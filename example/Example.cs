// The start: builds the scene in code as Unity would load it, runs the frames, and turns typed commands into a player's input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example {

    public static GameController GC;
    public static CanvasManager CM;
    public static BikesShopManager Shop;
    public static GameObject Player;
    /// <summary>
    /// Every CanvasGroup made through Screen, in the order made. Shown prints those whose alpha is
    /// 1, and BuildScene clears the list first, so a second build does not keep the old screens.
    /// </summary>
    static List<CanvasGroup> Screens = new List<CanvasGroup> ();
    /// <summary>
    /// Printed by Main whenever Do rejects a line.
    /// </summary>
    const string HELP = "commands: play, shop, settings, stats, pause, menu, resume, home, buy, close, bike N, tap, ride N, wait N, escape";

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, or world
    /// coordinates when the parent is null.
    /// </summary>
    static GameObject Make (string name, Transform parent = null, float x = 0f, float y = 0f, string tag = "Untagged") {
        GameObject made = new GameObject (name) { tag = tag };
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3 (x, y, 0f);
        return made;
    }

    /// <summary>
    /// The height is always 1, so only the width varies. For example, the player's box is 3 by 1
    /// and each wheel's is 1 by 1.
    /// </summary>
    static Collider2D Box (GameObject owner, float width, bool isTrigger = false) {
        Collider2D box = owner.AddComponent<Collider2D> ();
        box.size = new Vector2 (width, 1f);
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>
    /// Registering the group in Screens is what lets Shown list it.
    /// </summary>
    static CanvasGroup Screen (string name, Transform canvas) {
        Screens.Add (Make (name, canvas).AddComponent<CanvasGroup> ());
        return Screens.Last ();
    }

    static Text Label (CanvasGroup screen) => Make ("Text", screen.transform).AddComponent<Text> ();

    static Image Picture (Transform parent, string sprite, Color color) {
        Image picture = Make (sprite, parent).AddComponent<Image> ();
        picture.sprite = new Sprite (sprite);
        picture.color = color;
        return picture;
    }

    /// <summary>
    /// A chunk is a holder with ChunkCaracs.size plus a child Road tagged "Road", whose box is as
    /// wide as the chunk (20 or 40 here).
    /// </summary>
    static GameObject Chunk (string name, Transform parent, float size) {
        GameObject chunk = Make (name, parent);
        chunk.AddComponent<ChunkCaracs> ().size = size;
        GameObject road = Make ("Road", chunk.transform, 0f, 0f, "Road");
        road.AddComponent<SpriteRenderer> ();
        Box (road, size);
        return chunk;
    }

    // The scene, as the scripts expect it; sprites and sounds are named placeholders.
    public static void BuildScene () {
        Screens.Clear ();
        Transform canvas = Make ("Canvas").transform;
        CM = canvas.gameObject.AddComponent<CanvasManager> ();
        CM.MENU_CG = Screen ("MENU", canvas);
        CM.SHOP_CG = Screen ("SHOP", canvas);
        CM.GAME_CG = Screen ("GAME", canvas);
        CM.PAUSE_CG = Screen ("PAUSE", canvas);
        CM.SETTINGS_CG = Screen ("SETTINGS", canvas);
        CM.STATS_CG = Screen ("STATS", canvas);
        CM.TUTORIAL_CG = Screen ("TUTORIAL", canvas);
        Label (CM.TUTORIAL_CG).text = "Hold the screen to ride";

        GameObject controller = Make ("GameController");
        GC = controller.AddComponent<GameController> ();
        TextManager TM = controller.AddComponent<TextManager> ();
        PlayerPrefsManager PPM = controller.AddComponent<PlayerPrefsManager> ();
        // The order of these Label calls sets the order of the texts under each screen, and Walk
        // prints them in that order. The menu therefore reads best score, then gems, then the
        // funny fact added below.
        TM.T_Menu_BestScore = Label (CM.MENU_CG);
        TM.T_Menu_Gems = Label (CM.MENU_CG);
        TM.T_Game_Score = Label (CM.GAME_CG);
        TM.T_Shop_Gems = Label (CM.SHOP_CG);
        GC.CM = CM;
        GC.FFC = Make ("FunnyFacts").AddComponent<FunnyFactsController> ();
        GC.FFC.T_Funny_Fact = Label (CM.MENU_CG);
        // PlayerInitialPos sits at (0, 1), the same spot the Player is created at.
        GC.PlayerInitialPos = Make ("PlayerInitialPos", null, 0f, 1f).transform;

        Player = Make ("Player", null, 0f, 1f, "Player");
        SpriteRenderer bikeSprite = Player.AddComponent<SpriteRenderer> ();
        bikeSprite.sprite = new Sprite ("Bike_0");
        Player.AddComponent<Rigidbody2D> ();
        Box (Player, 3f);
        PlayerController PC = Player.AddComponent<PlayerController> ();
        PC.GC = GC;
        PC.throttleForce = 10f;
        // The two wheels sit one unit below and one to either side of the bike. PlayerController
        // only throttles while groundedWheels is above zero.
        Box (Make ("Wheel_Back", Player.transform, -1f, -1f), 1f).gameObject.AddComponent<GroundDetection> ();
        Box (Make ("Wheel_Front", Player.transform, 1f, -1f), 1f).gameObject.AddComponent<GroundDetection> ();

        GameObject cam = Make ("Camera", null, 4f, 1f);
        cam.AddComponent<Camera> ();
        cam.AddComponent<CameraBehavior> ();

        GC.ChM = Make ("ChunkManager").AddComponent<ChunkManager> ();
        GC.ChM.initialChunksAmount = 3;
        GC.ChM.Player = Player;
        Transform prefabs = Make ("Prefabs").transform;
        // The chunk templates hang under this inactive holder. Only Chunk_0 is parented to the
        // ChunkManager itself.
        prefabs.gameObject.SetActive (false);
        GameObject gemChunk = Chunk ("Chunk_Gem", prefabs, 20f);
        GameObject gem = Make ("Gem", gemChunk.transform, 0f, 1.5f, "Gem");
        gem.AddComponent<SpriteRenderer> ().sprite = new Sprite ("Gem");
        Box (gem, 1f, true);
        gem.AddComponent<GemBehavior> ();
        Make ("Gem_Particles", gem.transform).AddComponent<ParticleSystem> ();
        GameObject enemyChunk = Chunk ("Chunk_Enemy", prefabs, 20f);
        Box (Make ("Enemy", enemyChunk.transform, 0f, 0.5f, "Enemy"), 1f);
        // Index 0 is the 40-wide starting chunk already placed in the scene. The other three are
        // 20-wide templates: plain road, one holding a gem trigger, and one holding an Enemy box.
        GC.ChM.Chunks = new[] { Chunk ("Chunk_0", GC.ChM.transform, 40f), Chunk ("Chunk_Road", prefabs, 20f), gemChunk, enemyChunk };

        SoundsManager SNM = Make ("SoundsManager", null, 0f, 0f, "SoundsManager").AddComponent<SoundsManager> ();
        SNM.AS = SNM.gameObject.AddComponent<AudioSource> ();
        SNM.GemSound = new AudioClip ("Gem");
        SNM.UnlockedSound = new AudioClip ("Unlocked");
        StatsManager SM = Make ("StatsManager").AddComponent<StatsManager> ();
        SM.T_Unlocked_Bikes = Label (CM.STATS_CG);
        PC.PSM = Make ("ParticleSystemManager").AddComponent<ParticleSystemManager> ();
        PC.PSM.DieParticleSystems = new[] { Make ("Die_Particles", Player.transform).AddComponent<ParticleSystem> () };
        Make ("TutorialManager").AddComponent<TutorialManager> ().GC = GC;

        Shop = Make ("BikesShop", CM.SHOP_CG.transform).AddComponent<BikesShopManager> ();
        Shop.PPM = PPM;
        Shop.SM = SM;
        Shop.PlayerSprite = bikeSprite;
        Shop.bikePrice = 10;
        // The new-bike panel is made through Screen, so it sits in Screens and Shown lists it
        // whenever its alpha is 1. The close command is tied to it.
        Shop.NewBikePanel = Screen ("NEW BIKE", canvas);
        Shop.NewBikeImage = Picture (Shop.NewBikePanel.transform, "New_Bike", Color.white);
        // Each bike card's children come in a fixed order: Card 0, bike picture with Button 1,
        // Frame 2, Tick 3, Lock 4. Do relies on indexes 1 and 4. Bike 0 starts white with its lock
        // hidden; the others are shaded 0.27 and locked.
        for (int bikeI = 0; bikeI < 3; bikeI++) {
            Transform bike = Make ("Bike_" + bikeI, Shop.transform).transform;
            Color shade = bikeI == 0 ? Color.white : new Color (0.27f, 0.27f, 0.27f);
            Picture (bike, "Card", Color.white);
            Picture (bike, "Bike_" + bikeI, shade).gameObject.AddComponent<Button> ();
            Picture (bike, "Frame", shade);
            Picture (bike, "Tick", shade);
            Picture (bike, "Lock", Color.white).gameObject.SetActive (bikeI != 0);
        }
    }

    public static void Frames (int count) {
        // Stops early once Application.quitting is set, so a quit inside a long ride ends the run
        // at once.
        for (int frameI = 0; frameI < count && !Application.quitting; frameI++) {
            Engine.Frame ();
        }
    }

    // Runs one typed command and the frames after it; false for an unknown one.
    public static bool Do (string command) {
        // Empty entries are dropped, so "  ride   5 " gives ["ride", "5"], and a blank line gives
        // no words at all.
        string[] words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
        // A button answers only on the screen that holds it, as on the phone.
        CanvasGroup screen = words.FirstOrDefault () switch {
            "play" or "shop" or "settings" or "stats" => CM.MENU_CG,
            "menu" => new[] { CM.SHOP_CG, CM.SETTINGS_CG, CM.STATS_CG }.FirstOrDefault (s => s.interactable) ?? CM.SHOP_CG,
            "pause" => CM.GAME_CG,
            "resume" or "home" => CM.PAUSE_CG,
            "buy" or "bike" => CM.SHOP_CG,
            "close" => Shop.NewBikePanel,
            _ => null
        };
        // When the screen holding the button is not interactable, the command turns into "wait 0".
        // It runs no frames of its own, but still gets the five below and returns true. Commands
        // with no button, such as tap, are never redirected.
        if (screen != null && !screen.interactable) {
            words = new[] { "wait", "0" };
        }
        // n is set only when there are exactly two words and the second parses as an int;
        // otherwise it is -1. A negative number, as in "wait -3", leaves the key as plain "wait",
        // which matches nothing and returns false.
        int n = words.Length == 2 && int.TryParse (words[1], out int number) ? number : -1;
        // The key is the first word, plus " N" when n is 0 or more. So "ride 5" becomes "ride N",
        // while "play 2" becomes "play N" and is rejected.
        switch (words.Length == 0 ? "" : words[0] + (n < 0 ? "" : " N")) {
            case "play": case "resume": GC.SetGame (); break;
            case "shop": GC.SetShop (); break;
            case "settings": GC.SetSettings (); break;
            case "stats": GC.SetStats (); break;
            case "pause": GC.SetPause (); break;
            case "menu": GC.SetMenu (); break;
            case "home": GC.SetMenuFromPause (); break;
            case "buy": Shop.TryPurchaseBike (); break;
            case "close": Shop.DisableNewBikeCG (); break;
            case "bike N":
                // Only bikes under 3 (the cards' count) whose Lock child is hidden can be clicked.
                // For example, "bike 1" does nothing at first, since bike 1 starts locked.
                if (n < Shop.transform.childCount && !Shop.transform.GetChild (n).GetChild (4).gameObject.activeSelf) {
                    Shop.transform.GetChild (n).GetChild (1).GetComponent<Button> ().onClick.Invoke ();
                }
                break;
            // A tap holds the input for exactly one frame.
            case "tap": Hold (1); break;
            case "ride N": Hold (n); break;
            case "wait N": Frames (n); break;
            case "escape": Input.Press (KeyCode.Escape); break;
            default: return false;
        }
        // Every accepted command is followed by five frames before Shown is printed.
        Frames (5);
        return true;
    }

    /// <summary>
    /// The input is pressed for the given number of frames, then released. With 0 it is pressed and
    /// released with no frame in between.
    /// </summary>
    static void Hold (int frames) {
        Input.Hold (true);
        Frames (frames);
        Input.Hold (false);
    }

    // What the screen shows: each visible screen with its texts and active pictures, and the bike.
    public static string Shown () {
        string shown = "";
        // Only screens at exactly full alpha count, so a screen partway through a fade is left
        // out.
        foreach (CanvasGroup screen in Screens.Where (s => s.alpha == 1f)) {
            shown += "[" + screen.name + "] " + string.Join (" | ", Walk (screen.transform)) + "\n";
        }
        Vector3 at = Player.transform.position;
        // The bike's sprite name comes first, then its world position with one decimal each.
        return shown + $"bike: {Player.GetComponent<SpriteRenderer> ().sprite.name} at ({at.x:0.0}, {at.y:0.0})";
    }

    /// <summary>
    /// Walks the tree depth first, the parent before its children. An inactive object hides its
    /// whole subtree. On each object its Text comes before its Image, and an Image whose red is
    /// below 1 is marked dim, such as the 0.27 shade of a locked bike.
    /// </summary>
    static IEnumerable<string> Walk (Transform shownObject) {
        if (!shownObject.gameObject.activeSelf) {
            yield break;
        }
        if (shownObject.GetComponent<Text> () is Text text) {
            yield return text.text;
        }
        if (shownObject.GetComponent<Image> () is Image image) {
            yield return image.sprite.name + (image.color.r < 1f ? " (dim)" : "");
        }
        for (int childI = 0; childI < shownObject.childCount; childI++) {
            foreach (string child in Walk (shownObject.GetChild (childI))) {
                yield return child;
            }
        }
    }

    public static void Main () {
        BuildScene ();
        // Ten frames run before the first print, so the scene starts up before anything is shown.
        Frames (10);
        Console.WriteLine (Shown ());
        string line;
        // Reads until input ends or the game quits. Each line is echoed after "> ", then answered
        // with the screen or, for an unknown command, HELP.
        while (!Application.quitting && (line = Console.ReadLine ()) != null) {
            Console.WriteLine ("> " + line);
            Console.WriteLine (Do (line) ? Shown () : HELP);
        }
        if (Application.quitting) {
            Console.WriteLine ("quit");
        }
    }
}
