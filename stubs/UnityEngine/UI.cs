// Stand-in of Unity's UI and event system: images, texts, buttons, and the pointer events that the
// host's input sends to the handlers of an object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction listener) => listeners.Add(listener);
        public void Invoke() { foreach (UnityAction listener in listeners.ToArray()) listener(); }
    }
}

namespace UnityEngine.UI {
    public class Image : Behaviour {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Text : Behaviour {
        public string text;
    }

    public class Button : Behaviour, IPointerClickHandler {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }
}

namespace UnityEngine.EventSystems {
    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public struct RaycastResult {
        public GameObject gameObject;
        public Vector3 worldPosition;
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData {
        public Vector2 position;
        public Vector2 pressPosition;
        public GameObject pointerPress;
        public GameObject pointerDrag;
        public bool dragging;
        public RaycastResult pointerPressRaycast;
        public RaycastResult pointerCurrentRaycast;
    }

    public static class ExecuteEvents {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);

        public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (h, e) => h.OnBeginDrag((PointerEventData)e);
        public static readonly EventFunction<IDragHandler> dragHandler = (h, e) => h.OnDrag((PointerEventData)e);
        public static readonly EventFunction<IEndDragHandler> endDragHandler = (h, e) => h.OnEndDrag((PointerEventData)e);
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, e) => h.OnPointerClick((PointerEventData)e);

        /// <summary>Sends the event to every enabled handler of the target; false when it has none.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> function) where T : IEventSystemHandler {
            if (target == null) return false;
            // Only enabled is checked, so handlers on an inactive object still run, while Unity
            // requires isActiveAndEnabled.
            T[] handlers = target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.enabled).ToArray();
            foreach (T handler in handlers) function(handler, eventData);
            return handlers.Length > 0;
        }
    }
}
