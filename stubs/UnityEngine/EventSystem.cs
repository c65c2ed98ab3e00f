// Stand-in for Unity's UI event system (UnityEngine.EventSystems): the raycast finds the active raycast-target
// Graphics whose rectangle holds the pointer, the topmost first; ExecuteEvents calls a handler on an object.
// UIVertex is the type of a Graphic's (never filled) vertex list: nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>
        /// Unlike Unity, whose RaycastAll clears the results list first, this stub only appends to
        /// the list it is given.
        /// </summary>
        public void RaycastAll(PointerEventData data, List<RaycastResult> results)
        {
            foreach (GameObject go in Engine.AllObjects().Reverse())
            {
                Graphic g = go.GetComponent<Graphic>();
                if (g == null || !g.raycastTarget || !g.isActiveAndEnabled || !(go.transform is RectTransform rt)) continue;
                Vector2 p = data.position - (Vector2)rt.position;
                Rect r = rt.rect;
                if (p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height) results.Add(new RaycastResult { gameObject = go });
            }
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IBeginDragHandler> beginDragHandler = (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler = (h, d) => h.OnEndDrag((PointerEventData)d);

        /// <summary>Calls the function on each enabled handler of type T on the target; true if there was one.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = target.components.OfType<Behaviour>().Where(b => b.isActiveAndEnabled).OfType<T>().ToList();
            foreach (T h in handlers) Engine.Guard(() => functor(h, eventData));
            return handlers.Count > 0;
        }
    }
}

namespace UnityEngine
{
    public struct UIVertex { }
}
