// A stand-in for the Unity engine: UI components.
namespace UnityEngine.UI;

/// <summary>
/// UI components as plain fields; SetNativeSize does nothing, unlike Unity.
/// </summary>
public class Text : Component {
    public string text = "";
}

public class Image : Component {

    public Sprite sprite;
    public Color color = Color.white;

    public void SetNativeSize () {
    }
}

public class Button : Component {

    public ButtonClickedEvent onClick = new ButtonClickedEvent ();

    public class ButtonClickedEvent {

        System.Action listeners;

        public void AddListener (System.Action call) => listeners += call;

        public void Invoke () => listeners?.Invoke ();
    }
}
