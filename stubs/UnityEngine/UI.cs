// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: buttons, toggles,
// images and texts keep their state; events fire when the host clicks them.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public class PointerEventData { }
    /// <summary>
    /// Empty in this stub; Unity's EventSystem runs the input modules and sends pointer events to
    /// handlers each frame.
    /// </summary>
    public class EventSystem : MonoBehaviour { }
    public class StandaloneInputModule : MonoBehaviour
    {
        public bool forceModuleActive { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
    }

    public class Text : Behaviour
    {
        public virtual string text { get; set; } = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;

        /// <summary>Setting a new value fires onValueChanged, as the engine's toggle does.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class CanvasScaler : Behaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode { get; set; }
        public ScreenMatchMode screenMatchMode { get; set; }
    }

    public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.Analytics
{
    /// <summary>Stand-in for Unity Analytics: each event is reported, nothing is sent.</summary>
    public static class Analytics
    {
        /// <summary>
        /// Only writes the event to the engine log and returns nothing, whereas Unity's CustomEvent
        /// sends it and returns an AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData) pairs.Add(pair.Key + "=" + pair.Value);
            Engine.Log("[analytics] Unity " + customEventName + " {" + string.Join(", ", pairs) + "}");
        }
    }
}
