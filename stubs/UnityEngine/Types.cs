// A stand-in for the Unity engine: values and components; no rendering, no real physics.
using System;

namespace UnityEngine;

public struct Vector2 {

    public float x;
    public float y;

    public Vector2 (float x, float y) {
        this.x = x;
        this.y = y;
    }

    public float magnitude => (float)Math.Sqrt (x * x + y * y);
    public static Vector2 zero => new ();
    public static Vector2 right => new Vector2 (1f, 0f);

    public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
    public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
    public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0f);
    public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
}

public struct Vector3 {

    public float x;
    public float y;
    public float z;

    public Vector3 (float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new ();

    public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
    /// <summary>
    /// Compares each component exactly, whereas Unity's Vector3 == treats vectors within a tiny
    /// distance as equal.
    /// </summary>
    public static bool operator == (Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
    public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
    public override bool Equals (object other) => other is Vector3 v && this == v;
    public override int GetHashCode () => (x, y, z).GetHashCode ();
}

public struct Quaternion {
    public static Quaternion identity => new ();
}

public struct Color {

    public float r;
    public float g;
    public float b;
    public float a;

    public Color (float r, float g, float b, float a = 1f) {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color white => new Color (1f, 1f, 1f);
}

public class Camera : Component {
    public float orthographicSize = 5f;
    /// <summary>
    /// Returns the first live camera whatever its tag. Unity's Camera.main takes the first enabled
    /// camera tagged MainCamera, and gives null if there is none.
    /// </summary>
    public static Camera main => Engine.Live<Camera> ()[0];
}

public class Material {
    public Color color = Color.white;
}

public class Renderer : Behaviour {
    public Material material = new Material ();
}

public class SpriteRenderer : Renderer {
    public Sprite sprite;
    public Color color = Color.white;
}

// Named placeholders: the stand-in has no art.
public class Sprite : Object {
    public Sprite (string name) => this.name = name;
}

public class AudioClip : Object {
    public AudioClip (string name) => this.name = name;
}

// The phone's speaker: playing a clip writes its name to the console.
public class AudioSource : Component {
    public void PlayOneShot (AudioClip clip) => Console.WriteLine ("sound: " + clip.name);
}

public class ParticleSystem : Component {

    public bool isPlaying;

    public void Play () => isPlaying = true;

    public void Stop () => isPlaying = false;
}

public class CanvasGroup : Component {
    public float alpha = 1f;
    public bool interactable = true;
    public bool blocksRaycasts = true;
}

public class Rigidbody2D : Component {

    public Vector2 velocity;

    public void AddForce (Vector2 force) => velocity += force * Engine.fixedStep;
}

// A box of the given size centred on its transform.
public class Collider2D : Component {

    /// <summary>
    /// Unity's base Collider2D has no size; in this stub every collider carries one, as a
    /// BoxCollider2D would.
    /// </summary>
    public Vector2 size;
    public bool isTrigger;

    internal bool Overlaps (Collider2D other) {
        Vector3 d = transform.position - other.transform.position;
        return Math.Abs (d.x) < (size.x + other.size.x) / 2f && Math.Abs (d.y) < (size.y + other.size.y) / 2f;
    }
}

public class Collision2D {
    public Transform transform;
}
