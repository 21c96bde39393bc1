// Stand-in for the Unity engine (not rebuilt): UnityEngine.UI — Graphic/Text/Image, Button, ScrollRect, layout groups (and UnityEngine.RectOffset).
using System;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>Unity keeps RectOffset in UnityEngine itself; [Serializable] so Instantiate deep-copies it.</summary>
    [Serializable]
    public class RectOffset
    {
        internal RectOffset() { }
        public int left { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        float _fillAmount = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => _fillAmount; set => _fillAmount = Mathf.Clamp01(value); }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class ScrollRect : Behaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        float _horizontal;
        public RectTransform content { get; set; }
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        /// <summary>Setting a different value reports the new position (value, 0) through onValueChanged.</summary>
        public float horizontalNormalizedPosition
        {
            get => _horizontal;
            set
            {
                // Unity's setter also moves content to the new position; here content is left
                // where it is and only the stored value and the event change.
                if (_horizontal == value) return;
                _horizontal = value;
                onValueChanged.Invoke(new Vector2(value, 0));
            }
        }
    }

    public class LayoutGroup : Behaviour
    {
        RectOffset _padding = new RectOffset();
        public RectOffset padding { get => _padding; set => _padding = value ?? new RectOffset(); }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 spacing { get; set; }
    }
}
