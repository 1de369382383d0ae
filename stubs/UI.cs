// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): only what the game's scripts call.
// Nothing is drawn: host/ prints the texts of the active objects.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            // Listeners are only stored: this stub has no Invoke, so none is ever called.
            calls.Add(call);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem
    {
        static EventSystem instance;

        public static EventSystem current
        {
            // Unity gives the active EventSystem, or null when there is none; this stub makes one
            // on first use.
            get { return instance ?? (instance = new EventSystem()); }
            set { instance = value; }
        }

        // the object being clicked
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = string.Empty;

        // a line is 30 units high
        public virtual float preferredHeight
        {
            get { return 30f * (string.IsNullOrEmpty(text) ? 1 : text.Split('\n').Length); }
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; }
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class ToggleGroup : UIBehaviour
    {
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = string.Empty;
    }

    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : Events.UnityEvent<Vector2>
        {
        }

        RectTransform contentRect;

        // the scene's content node: a child named "content" unless set
        public RectTransform content
        {
            get { return contentRect ?? (contentRect = (RectTransform)transform.Find("content")); }
            set { contentRect = value; }
        }

        // (0, 1) is the top of the content, (0, 0) its bottom
        public Vector2 normalizedPosition
        {
            get
            {
                float range = content.rect.height - ((RectTransform)transform).rect.height;
                return new Vector2(0, range <= 0 ? 1 : 1 - content.anchoredPosition.y / range);
            }
            set
            {
                float range = Mathf.Max(0, content.rect.height - ((RectTransform)transform).rect.height);
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, (1 - value.y) * range);
            }
        }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// The body is empty: Unity recomputes the layout under layoutRoot at once, while here
        /// sizes stay as set.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
