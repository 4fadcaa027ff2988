// Stand-in for Unity's UI (UnityEngine.UI) and UnityEvent (UnityEngine.Events): widgets hold their state;
// a Button's onClick is a UnityEvent whose inspector-wired (persistent) calls follow Instantiate.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        /// <summary>A call wired as in the inspector: a copy made by Instantiate calls the copied target.</summary>
        public void AddPersistentListener(UnityAction call) => persistent.Add(call);
        public void Invoke()
        {
            foreach (var c in persistent.ToArray()) c();
            foreach (var c in listeners.ToArray()) c();
        }
        internal UnityEvent CopyWith(Dictionary<Object, Object> map)
        {
            var e = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (var c in persistent)
                e.persistent.Add(c.Target is Object t && map.TryGetValue(t, out var m)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), m, c.Method) : c);
            return e;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour { public bool interactable = true; }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        private float v;
        /// <summary>
        /// The value is always clamped to 0 to 1, as this stub has no minValue or maxValue; Unity
        /// clamps to the slider's own range.
        /// </summary>
        public float value { get => v; set => v = float.IsNaN(value) ? value : Mathf.Clamp(value, 0f, 1f); }
    }

    public class Scrollbar : Selectable
    {
        private float v;
        public float value { get => v; set => v = Mathf.Clamp(value, 0f, 1f); }
    }

    /// <summary>Lays the active children out in a row (or column), each by its sizeDelta, centred on their own middles.</summary>
    public class HorizontalOrVerticalLayoutGroup : Behaviour
    {
        public float spacing;
        public float padding;
        internal virtual bool Horizontal => true;
        internal override void EngineUpdate()
        {
            if (!enabled) return;
            // Padding is one number, and the children always start from the left or top edge.
            // Unity's groups use a per-side padding and a child alignment.
            float at = Horizontal ? padding - transform.sizeDelta.x / 2 : transform.sizeDelta.y / 2 - padding;
            foreach (var c in transform.children)
            {
                if (!c.gameObject.activeSelf) continue;
                float len = Horizontal ? c.sizeDelta.x : c.sizeDelta.y;
                Vector3 p = c.localPosition;
                if (Horizontal) p.x = at + len / 2; else p.y = at - len / 2;
                c.localPosition = p;
                at += Horizontal ? len + spacing : -(len + spacing);
            }
        }
    }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { internal override bool Horizontal => false; }
}
