// Stand-in for Unity's uGUI components (Graphic, Text, Image, RawImage, Slider, Button) and UnityEngine.Events; nothing is
// drawn; UI components put a RectTransform on their object; not the real engine.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // Runtime listeners only (Instantiate does not copy them, as in Unity).
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        string t = "";
        // As in Unity, a destroyed text throws when it is set.
        public string text { get => t; set => t = dead ? throw new System.NullReferenceException("The Text has been destroyed") : value; }
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = sprite.rect.size; }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : Behaviour
    {
        float min, max = 1, v;
        public float minValue { get => min; set { min = value; Set(v); } }
        public float maxValue { get => max; set { max = value; Set(v); } }
        public float value { get => v; set => Set(value); }
        void Set(float f) { v = Mathf.Clamp(f, min, max); }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : Behaviour
    {
        // The host presses through onClick.Invoke(), which, as in Unity, does not look at this.
        public bool interactable = true;
        [System.NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public class ButtonClickedEvent : UnityEvent { }
    }
}
