using UnityEngine.UI;
using UnityEngine;

namespace Beldator.PlayIt
{
/// <summary>
/// Drag variant: a panel item (index -1) or a slot that takes dropped items.
/// </summary>
public class BasketDrag : BasketGUI_Item
{
    [SerializeField] public int index = -1;

    [SerializeField] public Image helper;

    public event System.Action<BasketEntity, int> onDragRequiredUpdate;
    public event EntityEvent onDragRequiredRestore;

    /// <summary>
    /// A panel item dropped here is hidden and the slot's old entity goes back to the panel; an
    /// item from another slot swaps with this one.
    /// </summary>
    public void HandleDragEnd(GameObject dropped)
    {
        BasketDrag other = dropped.GetComponent<BasketDrag>();
        if (!GetComponent<Button>().interactable || !other || !other.entity)
        {
            return;
        }
        BasketEntity previous = entity;
        onDragRequiredUpdate.Invoke(other.entity, index);
        if (other.index < 0)
        {
            dropped.SetActive(false);
            if (previous)
            {
                onDragRequiredRestore.Invoke(previous);
            }
        }
        else
        {
            other.onDragRequiredUpdate.Invoke(previous, other.index);
        }
    }
}
}
