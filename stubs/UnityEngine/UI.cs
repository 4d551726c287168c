// Stand-in for UnityEngine.UI: components with plain state. A button's onClick runs on a host click
// (Engine.Click) when the button is enabled and active.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : Behaviour
    {
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Slider : Selectable
    {
        private float current;
        public float minValue = 0;
        public float maxValue = 1;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    public class VerticalLayoutGroup : Behaviour
    {
    }

    public class ContentSizeFitter : Behaviour
    {
    }

    public class ToggleGroup : Behaviour
    {
    }
}
