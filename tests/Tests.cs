/*
 * xUnit tests that rebuild the scene on the stubbed engine, drive it with text commands through
 * Example.Do and check the game state, the text from Example.Shown, the stored prefs, positions
 * and console output. Before each test the constructor wipes the prefs file and redirects the
 * console, then Launch clears the engine and builds a fresh scene. The tests run one at a time
 * because they share static state: the engine's object lists, the prefs file, the static
 * GameController fields and the console writer.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameController;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test launches the scene of the start (example/) and plays it by its commands.
public class Tests {

    /// <summary>
    /// Static, so one writer is shared by every test and its text keeps growing across the whole
    /// run.
    /// </summary>
    static StringWriter Said = new StringWriter ();

    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every test. FIRSTLAUNCH is 1
    /// by default, and the tutorial test sets it to 0 to reach TUTORIAL.
    /// </summary>
    public Tests () {
        PlayerPrefs.DeleteAll ();
        PlayerPrefs.SetInt ("FIRSTLAUNCH", 1);
        Console.SetOut (Said);
    }

    // road: the only road prefab to spawn (1 plain, 2 gem, 3 enemy).
    static void Launch (int road = 0) {
        // Clear resets objects, invokes, contacts, time, timeScale, the quit flag and input, but
        // not the prefs, so a second Launch in one test reads what the first one stored.
        Engine.Clear ();
        Example.BuildScene ();
        if (road > 0) {
            // Index 0 is kept ahead of the chosen prefab, so road 2 gives the array {Chunks[0],
            // Chunks[2]}.
            Example.GC.ChM.Chunks = new[] { Example.GC.ChM.Chunks[0], Example.GC.ChM.Chunks[road] };
        }
        // The first of these frames runs every Start, and the rest let the scene settle before any
        // command.
        Example.Frames (10);
    }

    /// <summary>
    /// Every command must report success, and the first one that returns false fails the test.
    /// </summary>
    static void Play (params string[] commands) => Assert.All (commands, c => Assert.True (Example.Do (c)));

    static void In (GameState state) => Assert.Equal (state, gameState);
    static string Shown => Example.Shown ();
    static Transform Road => Example.GC.ChM.transform;
    static Transform Bike (int index) => Example.Shop.transform.GetChild (index);

    [Fact]
    public void LaunchShowsBestScoreGemsAndAFact () {
        PlayerPrefs.SetInt ("BESTSCORE", 7);
        PlayerPrefs.SetInt ("GEMS", 3);
        Launch ();
        Assert.Matches (@"^\[MENU\] BEST : 7 \| GEMS : 3 \| \w+", Shown);
    }

    [Fact]
    public void FirstPlayShowsTheTutorialWithTimeStoppedUntilATap () {
        PlayerPrefs.SetInt ("FIRSTLAUNCH", 0);
        Launch ();
        Play ("play");
        In (GameState.TUTORIAL);
        Assert.Contains ("[TUTORIAL]", Shown);
        Assert.Equal (0f, Time.timeScale);
        Play ("tap");
        In (GameState.GAME);
        Assert.True (Time.timeScale > 0f);
    }

    [Fact]
    public void RidingPushesTheBikeOnlyWithAWheelOnTheRoadAndTheScoreAndCameraFollow () {
        Launch ();
        // Starting at height 5 keeps both wheels off the road, so 20 frames of riding leave x at
        // 0. Back at height 1, the bike moves.
        Example.Player.transform.position = new Vector3 (0f, 5f, 0f);
        Play ("play", "ride 20");
        Assert.Equal (0f, Example.Player.transform.position.x);
        Example.Player.transform.position = new Vector3 (0f, 1f, 0f);
        Play ("ride 60");
        float x = Example.Player.transform.position.x;
        Assert.True (SCORE > 0 && bestScore == SCORE);
        Assert.Contains ("[GAME] " + SCORE, Shown);
        // The camera stays 4 units ahead of the bike, checked to 3 decimal places.
        Assert.Equal (x + 4f, Camera.main.transform.position.x, 3);
        Assert.True (Camera.main.orthographicSize > 6f);
        Assert.NotEqual (Color.white, Example.Player.GetComponent<Renderer> ().material.color);
        // Moving the bike back 6 units must not make the score drop below the best score.
        Example.Player.transform.position -= new Vector3 (6f, 0f, 0f);
        Play ("wait 0");
        Assert.Equal (bestScore, SCORE);
    }

    [Fact]
    public void RoadSpawnsAheadInTheThemeColourAndGoesBehindButChunk0 () {
        Launch (1);
        Play ("play", "ride 200");
        float x = Example.Player.transform.position.x;
        // Child 0 is Chunk_0, so children 1 to childCount - 1 are the spawned chunks.
        Transform[] chunks = Enumerable.Range (1, Road.childCount - 1).Select (Road.GetChild).ToArray ();
        Assert.Equal ("Chunk_0", Road.GetChild (0).name);
        Assert.True (x > 100f && chunks.Length >= 2);
        // Every spawned chunk is at most 20 units behind the bike, which shows chunks left farther
        // behind were removed.
        Assert.All (chunks, c => Assert.True (c.position.x >= x - 20f));
        Assert.All (chunks, c => Assert.Equal (ThemesShopManager.ROADSCOLOR, c.GetChild (0).GetComponent<SpriteRenderer> ().color));
        Assert.True (chunks.Last ().position.x > x + 10f);
    }

    [Fact]
    public void RidingThroughAGemCollectsItOnce () {
        Launch (2);
        Play ("play", "ride 100");
        // The test takes child 1 of the first spawned gem chunk as the gem.
        Transform gem = Road.GetChild (1).GetChild (1);
        Assert.Equal (1, GEMS);
        Assert.Equal (1, PlayerPrefs.GetInt ("GEMS"));
        Assert.Contains ("sound: Gem", Said.ToString ());
        Assert.False (gem.GetComponent<SpriteRenderer> ().enabled);
        Assert.True (gem.GetComponentInChildren<ParticleSystem> ().isPlaying);
        // Sending the trigger again by hand checks that the gem is not counted a second time.
        Example.Player.SendMessage ("OnTriggerEnter2D", gem.GetComponent<Collider2D> ());
        Assert.Equal (1, GEMS);
        Play ("wait 80");
        // The engine sets a destroyed object's parent to null at the end of a frame, so a null
        // parent shows the gem was destroyed.
        Assert.Null (gem.parent);
    }

    [Fact]
    public void AWheelOnAnEnemyKillsTheRiderThenTheMenuComesBackReset () {
        Launch (3);
        Play ("play", "ride 100");
        ParticleSystem dieParticles = Example.Player.transform.GetComponentInChildren<ParticleSystem> ();
        In (GameState.DEAD);
        Assert.True (PlayerController.isDead && dieParticles.isPlaying);
        int best = bestScore;
        Play ("wait 60");
        In (GameState.MENU);
        Assert.False (PlayerController.isDead || dieParticles.isPlaying);
        Assert.Equal (new Vector3 (0f, 1f, 0f), Example.Player.transform.position);
        // After the reset the road holds Chunk_0 plus three spawned chunks: 1 + 3 = 4 children.
        Assert.Equal (1 + 3, Road.childCount);
        Assert.Equal (best, PlayerPrefs.GetInt ("BESTSCORE"));
    }

    [Fact]
    public void PauseResumesOrGoesHome () {
        Launch ();
        Play ("play", "ride 10", "pause");
        In (GameState.PAUSE);
        Assert.Contains ("[PAUSE]", Shown);
        Play ("escape", "resume");
        Assert.False (Application.quitting);
        In (GameState.GAME);
        float x = Example.Player.transform.position.x;
        Play ("pause", "home");
        In (GameState.MENU);
        Assert.True (Example.Player.transform.position.x < x);
    }

    [Fact]
    public void BuyingUnlocksARandomBikeThatCanBePicked () {
        PlayerPrefs.SetInt ("GEMS", 25);
        Launch ();
        Play ("shop");
        Assert.Contains ("[SHOP] GEMS : 25", Shown);
        Play ("buy");
        // An active child 4 marks a bike as still locked, so if bike 1 shows it, the bike bought
        // was bike 2.
        int bought = Bike (1).GetChild (4).gameObject.activeSelf ? 2 : 1;
        // One purchase costs 10 gems: 25 - 10 = 15.
        Assert.Equal (15, PlayerPrefs.GetInt ("GEMS"));
        Assert.Equal (1, PlayerPrefs.GetInt ("BIKE_" + bought));
        Assert.Equal (1, PlayerPrefs.GetInt ("UNLOCKEDBIKES"));
        Assert.Contains ("[NEW BIKE] Bike_" + bought, Shown);
        Assert.Contains ("sound: Unlocked", Said.ToString ());
        Play ("close", "bike 0");
        Assert.DoesNotContain ("[NEW BIKE]", Shown);
        Assert.Contains ("bike: Bike_0", Shown);
        Assert.Contains ("Bike_0 | Frame | Tick", Shown);
        Assert.Contains ("Bike_" + bought + " | Frame (dim)", Shown);
    }

    [Fact]
    public void NoPurchaseWithTooFewGemsOrEveryBikeUnlocked () {
        PlayerPrefs.SetInt ("GEMS", 25);
        Launch ();
        // With 25 gems, the first two buys leave 15 and then 5, and the third is refused, so 5
        // remain.
        Play ("shop", "buy", "buy", "buy");
        Assert.Equal (5, GEMS);
        PlayerPrefs.SetInt ("GEMS", 30);
        // With both bikes already unlocked, a buy is refused even though 30 gems are enough.
        PlayerPrefs.SetInt ("BIKE_1", 1);
        PlayerPrefs.SetInt ("BIKE_2", 1);
        Launch ();
        Play ("shop", "buy");
        Assert.Equal (30, GEMS);
    }

    [Fact]
    public void StatsShowTheUnlockedBikes () {
        PlayerPrefs.SetInt ("UNLOCKEDBIKES", 2);
        Launch ();
        Play ("stats");
        Assert.Contains ("[STATS] UNLOCKED BIKES : 2", Shown);
    }

    [Fact]
    public void EachScreensBackButtonReturnsToTheMenu () {
        Launch ();
        foreach (string screen in new[] { "settings", "stats", "shop" }) {
            Play (screen);
            Assert.StartsWith ("[" + screen.ToUpper () + "]", Shown);
            Play ("menu");
            Assert.StartsWith ("[MENU]", Shown);
        }
    }

    [Fact]
    public void EscapeOnTheMenuQuits () {
        Launch ();
        Play ("escape");
        Assert.True (Application.quitting);
    }

    [Fact]
    public void BestScoreGemsBikesAndTheFirstLaunchLastToTheNextLaunch () {
        PlayerPrefs.SetInt ("FIRSTLAUNCH", 0);
        PlayerPrefs.SetInt ("GEMS", 10);
        Launch ();
        // The buy spends all 10 gems, and with FIRSTLAUNCH at 0 the tap is needed to get past the
        // tutorial.
        Play ("shop", "buy", "close", "menu", "play", "tap", "ride 60", "pause", "home");
        int best = bestScore;
        Launch ();
        Assert.StartsWith ("[MENU] BEST : " + best + " | GEMS : 0", Shown);
        Assert.True (best > 0);
        Play ("shop");
        // Exactly one of bikes 1 and 2 has its lock child hidden, namely the bike bought before
        // the relaunch.
        Assert.Single (new[] { 1, 2 }, i => !Bike (i).GetChild (4).gameObject.activeSelf);
        Play ("menu", "play");
        // Play goes straight to GAME, showing that the stored FIRSTLAUNCH state stops the tutorial
        // from appearing again.
        In (GameState.GAME);
    }
}
