// A stand-in for the Unity engine: the frame loop, 2D contacts and static services.
// Engine is the stand-in's own: the host calls Frame() once a frame, and Clear() for a new scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// Each Frame() runs Start on new behaviours, then, unless timeScale is 0, one fixed step that
/// moves bodies by their velocity and sends contact messages, then Update, any due Invoke calls and
/// the deferred destroys.
/// </summary>
public static class Engine {

    internal static List<GameObject> objects = new ();
    internal static List<GameObject> destroyed = new ();
    internal static List<(float due, MonoBehaviour target, string method)> invokes = new ();
    static HashSet<(Collider2D, Collider2D)> contacts = new ();
    internal static float time;
    internal static float fixedStep;

    public static void Clear () {
        objects.Clear ();
        invokes.Clear ();
        contacts.Clear ();
        time = 0f;
        Time.timeScale = 1f;
        Application.quitting = false;
        Input.Hold (false);
        Input.EndFrame ();
    }

    public static void Frame () {
        // Start, FixedUpdate and Update reach disabled behaviours too, unlike Unity, which skips a
        // behaviour whose enabled is false.
        List<MonoBehaviour> behaviours = Live<MonoBehaviour> ();
        foreach (MonoBehaviour behaviour in behaviours.Where (b => !b.started)) {
            behaviour.started = true;
            behaviour.Call ("Start");
        }
        if (Time.timeScale > 0f) {
            // Exactly one fixed step of 0.02 scaled seconds runs per frame, unlike Unity, which
            // runs as many fixed steps as the elapsed time needs.
            fixedStep = 0.02f * Time.timeScale;
            behaviours.ForEach (b => b.Call ("FixedUpdate"));
            foreach (Rigidbody2D body in Live<Rigidbody2D> ()) {
                body.transform.position += (Vector3)(body.velocity * fixedStep);
            }
            Contacts ();
            time += fixedStep;
        }
        behaviours.ForEach (b => b.Call ("Update"));
        foreach (var due in invokes.Where (i => i.due <= time).ToList ()) {
            invokes.Remove (due);
            due.target.Call (due.method);
        }
        foreach (GameObject gone in destroyed) {
            gone.transform.parent = null;
            Forget (gone);
        }
        destroyed.Clear ();
        Input.EndFrame ();
    }

    internal static List<T> Live<T> () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToList ();

    static void Forget (GameObject gone) {
        objects.Remove (gone);
        foreach (Transform child in gone.transform.children) {
            Forget (child.gameObject);
        }
    }

    static void Contacts () {
        List<Collider2D> colliders = Live<Collider2D> ();
        HashSet<(Collider2D, Collider2D)> touching = new ();
        foreach (Collider2D a in colliders) {
            Rigidbody2D body = a.GetComponentInParent<Rigidbody2D> ();
            foreach (Collider2D b in colliders) {
                if (body != null && b.GetComponentInParent<Rigidbody2D> () != body && a.Overlaps (b)) {
                    touching.Add ((a, b));
                }
            }
        }
        foreach (var (a, b) in contacts.Where (c => !touching.Contains (c))) {
            Send (a, b, "OnCollisionExit2D");
        }
        foreach (var (a, b) in touching) {
            Send (a, b, contacts.Contains ((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D");
        }
        contacts = touching;
    }

    static void Send (Collider2D a, Collider2D b, string message) {
        if (!a.isTrigger && !b.isTrigger) {
            a.gameObject.SendMessage (message, new Collision2D { transform = b.transform });
            b.gameObject.SendMessage (message, new Collision2D { transform = a.transform });
        }
        else if (message == "OnCollisionEnter2D") {
            a.gameObject.SendMessage ("OnTriggerEnter2D", b);
            b.gameObject.SendMessage ("OnTriggerEnter2D", a);
        }
    }
}

public static class Time {
    public static float timeScale = 1f;
}

public enum KeyCode { Escape }

public static class Input {

    static bool held;
    static bool touched;
    static HashSet<KeyCode> pressed = new ();

    // The stand-in's own, for the host: a key pressed for the next frame; the screen held or let go.
    public static void Press (KeyCode key) => pressed.Add (key);

    public static void Hold (bool down) {
        touched = down && !held;
        held = down;
    }

    internal static void EndFrame () {
        pressed.Clear ();
        touched = false;
    }

    public static bool GetKeyDown (KeyCode key) => pressed.Contains (key);

    public static bool GetMouseButtonDown (int button) => touched;

    public static bool GetMouseButton (int button) => held;
}

public static class Application {

    public static bool quitting;

    public static void Quit () => quitting = true;
}

public static class Debug {
    public static void Log (object message) => Console.WriteLine (message);
}

public static class PlayerPrefs {

    const string FILE = "PlayerPrefs.txt";
    static Dictionary<string, int> prefs;
    static Dictionary<string, int> Prefs => prefs ??= File.Exists (FILE) ? File.ReadAllLines (FILE).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new ();

    public static int GetInt (string key) => Prefs.GetValueOrDefault (key);

    public static void SetInt (string key, int value) {
        Prefs[key] = value;
        Save ();
    }

    public static void DeleteAll () {
        Prefs.Clear ();
        Save ();
    }

    static void Save () => File.WriteAllLines (FILE, Prefs.Select (p => p.Key + "=" + p.Value));
}

public static class Random {

    static System.Random random = new System.Random ();

    public static int Range (int min, int max) => random.Next (min, max);
}

public static class Mathf {
    public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
}

public class HeaderAttribute : Attribute {
    public HeaderAttribute (string header) {
    }
}
