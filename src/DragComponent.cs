using UnityEngine;
using UnityEngine.EventSystems;

namespace Beldator.PlayIt
{
/// <summary>
/// While dragged, its object follows the pointer; it goes back where it started when the drag ends.
/// </summary>
public class DragComponent : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 startPosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = transform.localPosition;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.localPosition += (Vector3)eventData.delta;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.localPosition = startPosition;
    }
}
}
