// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): the widgets keep
// their state and raise their events when the host's pointer or typed commands reach them; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events run their persistent calls first and then their runtime listeners, each over a copy
    /// of its list, so a handler can add or remove listeners while the event is running; clicks
    /// reach buttons and toggles only while they are active, enabled and interactable.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable] public class PersistentCall { public Object target; public string method; public object argument; }

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();
        // Calls wired in the inspector: Instantiate copies them, with their targets remapped to the clone.
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        public void AddPersistentListener(Object target, string method, object argument = null) => m_PersistentCalls.Add(new PersistentCall { target = target, method = method, argument = argument });
        public void AddListener(UnityAction a) => listeners.Add(a);
        public void RemoveListener(UnityAction a) => listeners.Remove(a);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            foreach (var c in m_PersistentCalls.ToArray())
                if (c.target != null && c.argument != null) c.target.GetType().GetMethod(c.method).Invoke(c.target, new[] { c.argument });
                else if (c.target != null) ((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), c.target, c.method))();
            foreach (var a in listeners.ToArray()) a();
        }
    }
    public class UnityEvent<T0>
    {
        [NonSerialized] readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => listeners.Add(a);
        public void RemoveListener(UnityAction<T0> a) => listeners.Remove(a);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 v) { foreach (var a in listeners.ToArray()) a(v); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public InputButton button;
        public Vector2 position;
        public bool fullyExited;
        public GameObject pointerEnter;
        public GameObject pointerPress;
    }
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
            selectedColor = new Color(0.96f, 0.96f, 0.96f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f)
        };
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [field: SerializeField] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public float minValue = 0f, maxValue = 1f;
        [SerializeField] float m_Value;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float value { get => m_Value; set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); } }
        public void SetValueWithoutNotify(float v) => m_Value = Mathf.Clamp(v, minValue, maxValue);
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn { get => m_IsOn; set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); } }
        public void SetIsOnWithoutNotify(bool v) => m_IsOn = v;
        /// <summary>
        /// Any mouse button flips the toggle here; Unity's Toggle reacts only to the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) isOn = !isOn; }
    }

    public class ScrollRect : Behaviour
    {
        public bool vertical = true, horizontal;
        public RectTransform content;
    }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(1920, 1080);
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Does nothing in this stub; Unity's version recalculates the layout under the given root
        /// at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
