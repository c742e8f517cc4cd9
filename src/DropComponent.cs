using UnityEngine;
using UnityEngine.EventSystems;

namespace Beldator.PlayIt
{
/// <summary>
/// Tells which object was dropped on its own.
/// </summary>
public class DropComponent : MonoBehaviour, IDropHandler
{
    public event System.Action<GameObject> onDrop;

    public void OnDrop(PointerEventData eventData)
    {
        if (onDrop != null)
        {
            onDrop.Invoke(eventData.pointerDrag);
        }
    }
}
}
