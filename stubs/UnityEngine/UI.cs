// Stand-in for the Unity engine's UI: texts and buttons, nothing drawn.
using System;

namespace UnityEngine.UI {

    public class Text : Component {
        public string text;
    }

    /// <summary>The host wires onClick to the method the button calls.</summary>
    public class Button : Component {
        public bool interactable = true;
        public Action onClick;
    }
}
