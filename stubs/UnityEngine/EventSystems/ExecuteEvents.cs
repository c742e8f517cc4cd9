// Stand-in for the Unity engine's UnityEngine.EventSystems.ExecuteEvents: only what this project
// calls.
using System;
using System.Linq;

namespace UnityEngine.EventSystems
{
public static class ExecuteEvents
{
    public static readonly Action<IPointerClickHandler, PointerEventData> pointerClickHandler = (h, d) => h.OnPointerClick(d);
    public static readonly Action<IPointerEnterHandler, PointerEventData> pointerEnterHandler = (h, d) => h.OnPointerEnter(d);
    public static readonly Action<IPointerExitHandler, PointerEventData> pointerExitHandler = (h, d) => h.OnPointerExit(d);
    public static readonly Action<IBeginDragHandler, PointerEventData> beginDragHandler = (h, d) => h.OnBeginDrag(d);
    public static readonly Action<IDragHandler, PointerEventData> dragHandler = (h, d) => h.OnDrag(d);
    public static readonly Action<IEndDragHandler, PointerEventData> endDragHandler = (h, d) => h.OnEndDrag(d);
    public static readonly Action<IDropHandler, PointerEventData> dropHandler = (h, d) => h.OnDrop(d);

    /// <summary>
    /// Calls the handler on each active and enabled component of target that has it, and tells
    /// whether any did.
    /// </summary>
    public static bool Execute<T>(GameObject target, PointerEventData eventData, Action<T, PointerEventData> handler)
    {
        if (!target || !target.activeInHierarchy)
        {
            return false;
        }
        var receivers = target.GetComponents<T>().Where(c => !(c is Behaviour b) || b.enabled).ToList();
        receivers.ForEach(receiver => handler(receiver, eventData));
        return receivers.Count > 0;
    }
}
}
