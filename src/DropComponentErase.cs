using UnityEngine;
using UnityEngine.EventSystems;

namespace Beldator.PlayIt
{
/// <summary>
/// On the entity panel: a filled slot dropped here gives its entity back.
/// </summary>
public class DropComponentErase : MonoBehaviour, IDropHandler
{
    public event System.Action<BasketEntity, int> onDragRequiredErase;

    public void OnDrop(PointerEventData eventData)
    {
        BasketDrag slot = eventData.pointerDrag.GetComponent<BasketDrag>();
        if (slot && slot.index >= 0 && slot.entity && onDragRequiredErase != null)
        {
            onDragRequiredErase.Invoke(slot.entity, slot.index);
            slot.entity = null;
        }
    }
}
}
