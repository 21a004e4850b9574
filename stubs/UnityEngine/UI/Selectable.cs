// Stand-in for Unity UI's controls (UnityEngine.UI.Selectable, Button, Slider, Dropdown, ScrollRect,
// Outline and ColorBlock): nothing is drawn or touched; the values that are set are kept and read back.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
        public float colorMultiplier;
        public float fadeDuration;
    }

    public class Selectable : MonoBehaviour
    {
        public ColorBlock colors { get; set; }
        public bool interactable { get; set; } = true;

        // The graphic that shows the control: the Image on its object.
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class Dropdown : Selectable
    {
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition { get; set; } = 1f;
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor { get; set; }
    }
}
