// Stand-in for the Unity engine's UI and events, written from the game's calls. Nothing is
// drawn; each widget keeps its state so it can be read. Not the engine; see README.md.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Canvas : Behaviour { }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public bool interactable { get; set; } = true;
        public Image image { get; set; }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        float max = 1f, current;

        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value { get { return current; } set { current = Mathf.Clamp(value, 0f, max); } }
    }
}
