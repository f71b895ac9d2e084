/*
 * Stand-in for Unity: UnityEngine.UI (graphics, slider, canvas scaler, raycaster, layout groups),
 * UnityEngine.Events (events with persistent and runtime listeners) and UnityEngine.EventSystems
 * (event system, pointer data and handler interfaces).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField]
        internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        /// <summary>Calls each persistent target's method, with the argument when it takes one.</summary>
        protected void InvokePersistent(object arg)
        {
            foreach (var call in m_PersistentCalls)
            {
                if (!call.target)
                    continue;
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                var m = call.target.GetType().GetMethod(call.methodName, flags, null, new[] { arg.GetType() }, null);
                if (m != null)
                    Scene.Call(call.target, m, arg);
                else if ((m = call.target.GetType().GetMethod(call.methodName, flags, null, Type.EmptyTypes, null)) != null)
                    Scene.Call(call.target, m);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => m_Listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (var l in m_Listeners.ToArray())
                l(arg0);
        }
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

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Slider : Behaviour
    {
        public float minValue = 0;
        public float maxValue = 1;
        [SerializeField]
        float m_Value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Kept between minValue and maxValue; a change runs the listeners.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                float v = Math.Clamp(value, minValue, maxValue);
                if (v == m_Value)
                    return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>
    /// Only stores its settings; Unity's scaler resizes the canvas from them, which nothing here
    /// does.
    /// </summary>
    public class CanvasScaler : Behaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode;
        public float referencePixelsPerUnit = 100;
    }

    /// <summary>
    /// Empty here; Unity's raycaster finds the UI objects under the pointer.
    /// </summary>
    public class GraphicRaycaster : Behaviour { }

    /// <summary>
    /// No layout is done; Unity's layout groups place and size their children, so the spacing and
    /// cell sizes below are only stored.
    /// </summary>
    public class LayoutGroup : Behaviour { }

    public class HorizontalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Constraint constraint;
        public int constraintCount = 2;
        public Vector2 cellSize = new Vector2(100, 100);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        internal static bool s_PointerOverUI;
        public static EventSystem current { get; set; }
        public int pixelDragThreshold = 10;
        /// <summary>True while the host's pointer rests on a UI object.</summary>
        public bool IsPointerOverGameObject() => s_PointerOverUI;
        void OnEnable() => current = this;
    }

    public class StandaloneInputModule : Behaviour { }

    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is dropped; Unity's event data keeps it.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
