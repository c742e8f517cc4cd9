using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Beldator.PlayIt
{
/// <summary>
/// Click variant: tells when it is clicked while its Button is interactable.
/// </summary>
public class BasketButton : BasketGUI_Item, IPointerClickHandler
{
    public event System.Action<BasketButton> onClicked;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GetComponent<Button>().interactable && onClicked != null)
        {
            onClicked.Invoke(this);
        }
    }
}
}
