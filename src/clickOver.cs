/*
 * Forwards pointer events received by this object to the first object under the pointer whose name
 * contains the shared canClickName. PassEvent raycasts at the pointer, or at dragObj's screen
 * position when isDrag is above 1. It sets the static canClick to report whether a matching target
 * was found. Depending on isDrag, it either runs the event on that target or only records it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class clickOver : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [HideInInspector] public GameObject dragObj;
    /// <summary>
    /// -1 forwards only when the pointer has not moved since down; 0 records a matching target as
    /// dragObj during a drag; above 1 aims the raycast at dragObj.
    /// </summary>
    [HideInInspector] public int isDrag = -1;
    [HideInInspector] public limitArg limit;
    private bool hasPassedEvent = false;
    /// <summary>
    /// Shared by all instances; it must be non-null before any event, since it is passed to
    /// string.Contains.
    /// </summary>
    public static string canClickName;
    public static bool canClick;
    Vector2 downPos;

    public void OnPointerDown(PointerEventData eventData)
    {
        downPos = eventData.position;
        PassEvent(eventData, ExecuteEvents.pointerDownHandler);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // Resetting downPos to the up position means pointer-up and the click that follows pass
        // the movement check.
        downPos = eventData.position;
        PassEvent(eventData, ExecuteEvents.pointerUpHandler);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerClickHandler);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.beginDragHandler);
    }

    public void OnDrag(PointerEventData eventData)
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.endDragHandler);
    }

    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
    {
        // Guards against re-entry while an event is being forwarded.
        if (hasPassedEvent) { return; }
        canClick = false;
        if ((downPos != data.position) && isDrag == -1)
        {
            return;
        }
        hasPassedEvent = true;
        List<RaycastResult> hits = new List<RaycastResult>();
        if (isDrag > 1)
        {
            if (dragObj)
            {
                data.position = Camera.main.WorldToScreenPoint(dragObj.transform.position);
            }
            else
            {
                // Without a dragged object there is nothing to aim at, so the guard is released
                // and nothing happens.
                hasPassedEvent = false;
                return;
            }
            
        }
        EventSystem.current.RaycastAll(data, hits);
        GameObject current = gameObject;
        for (int i = 0; i < hits.Count; i++)
        {
            // Hits come in raycast order; this object, and dragObj when aiming at it, are skipped,
            // and only the first name match is used.
            if (current != hits[i].gameObject)
            {
                if (isDrag > 1)
                {
                    if(dragObj== hits[i].gameObject){
                        continue;
                    }
                }
                if (hits[i].gameObject.name.Contains(canClickName))
                {
                    // During a drag with isDrag 0, the target is stored instead of being sent the
                    // event.
                    if (data.pointerDrag && isDrag == 0)
                    {
                        dragObj = hits[i].gameObject;
                        canClick = true;
                        break;
                    }
                    if (isDrag > 1)
                    {
                        canClick = true;
                        break;
                    }
                    ExecuteEvents.Execute(hits[i].gameObject, data, function);
                    canClick = true;
                    break;
                }

            }
        }
        hits.Clear();
        hasPassedEvent = false;
    }

}
