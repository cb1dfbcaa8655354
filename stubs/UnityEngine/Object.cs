// A stand-in for the Unity engine: objects, components and transforms.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Objects, components and a position-only transform hierarchy; each GameObject registers with
/// Engine when it is created, and clones copy their components memberwise.
/// </summary>
public class Object {

    public virtual string name { get; set; }

    /// <summary>
    /// Only a GameObject can be destroyed here, so passing a component throws an
    /// InvalidCastException, whereas Unity removes the component.
    /// </summary>
    public static void Destroy (Object obj) => Engine.destroyed.Add ((GameObject)obj);

    /// <summary>
    /// The rotation argument is ignored, unlike Unity.
    /// </summary>
    public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
        GameObject clone = (original as GameObject).Clone (parent);
        clone.transform.position = position;
        return clone as T;
    }
}

public class GameObject : Object {

    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new ();

    public GameObject (string name) {
        this.name = name;
        transform = AddComponent<Transform> ();
        Engine.objects.Add (this);
    }

    internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive (bool value) => activeSelf = value;

    public T AddComponent<T> () where T : Component, new () {
        T component = new T ();
        component.gameObject = this;
        components.Add (component);
        return component;
    }

    public T GetComponent<T> () where T : class => components.OfType<T> ().FirstOrDefault ();

    public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);

    public void SendMessage (string methodName, object value) {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ()) {
            behaviour.Call (methodName, value);
        }
    }

    internal GameObject Clone (Transform parent) {
        GameObject clone = new GameObject (name) { tag = tag, activeSelf = activeSelf };
        clone.transform.parent = parent;
        clone.transform.localPosition = transform.localPosition;
        foreach (Component component in components.Skip (1)) {
            clone.components.Add (component.CopyTo (clone));
        }
        foreach (Transform child in transform.children) {
            child.gameObject.Clone (clone.transform);
        }
        return clone;
    }
}

public class Component : Object {

    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();

    public T GetComponentInChildren<T> () where T : class => GetComponent<T> () ?? transform.children.Select (c => c.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);

    public T GetComponentInParent<T> () where T : class => GetComponent<T> () ?? transform.parent?.GetComponentInParent<T> ();

    internal virtual Component CopyTo (GameObject owner) {
        Component copy = (Component)MemberwiseClone ();
        copy.gameObject = owner;
        return copy;
    }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {

    internal bool started;

    public void Invoke (string methodName, float time) => Engine.invokes.Add ((Engine.time + time, this, methodName));

    internal void Call (string methodName, object value = null) {
        MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { value }, null);
    }
}

public class Transform : Component {

    public Vector3 localPosition;
    public Vector3 localEulerAngles;
    internal List<Transform> children = new ();
    Transform mParent;

    public Vector3 position {
        // World position is the parent's position plus the local position, whereas Unity also
        // applies the parent's rotation and scale.
        get => mParent == null ? localPosition : mParent.position + localPosition;
        set => localPosition = mParent == null ? value : value - mParent.position;
    }

    public Transform parent {
        get => mParent;
        set {
            mParent?.children.Remove (this);
            mParent = value;
            mParent?.children.Add (this);
        }
    }

    public int childCount => children.Count;

    public Transform GetChild (int index) => children[index];
}
