// Stand-in for Unity UI as plain components (Text, Image, Button, Slider, Scrollbar, ScrollRect, EventTrigger, Canvas) and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<UnityAction> listeners = new List<UnityAction>();

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    // Only its enabled flag is used; the host calls what a trigger is wired to.
    public class EventTrigger : MonoBehaviour
    {
    }
}

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        /// <summary>
        /// This stub does nothing here; Unity rebuilds the layout and graphics of every canvas.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : UIBehaviour
    {
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        readonly ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return clicked; }
        }
    }

    public class Slider : Selectable
    {
        float maximum = 1f;
        float current;

        public float maxValue
        {
            get { return maximum; }
            set { maximum = value; this.value = current; }
        }

        // Clamped to [0, maxValue] (minValue stays 0), as Unity does.
        public float value
        {
            get { return current; }
            set { current = Math.Min(Math.Max(value, 0f), maximum); }
        }
    }

    public class Scrollbar : Selectable
    {
        float current;

        public float value
        {
            get { return current; }
            set { current = Math.Min(Math.Max(value, 0f), 1f); }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }

        public Scrollbar verticalScrollbar { get; set; }

        public float horizontalNormalizedPosition { get; set; }

        /// <summary>
        /// In this stub, setting a normalized position only stores the number; Unity also moves the
        /// content to match it.
        /// </summary>
        public float verticalNormalizedPosition { get; set; }
    }
}
