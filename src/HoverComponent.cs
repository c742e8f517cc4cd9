using UnityEngine;
using UnityEngine.EventSystems;

namespace Beldator.PlayIt
{
/// <summary>
/// Shows its object enlarged while the pointer is over it.
/// </summary>
public class HoverComponent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] public float hoverScale = 1.2f;

    private Vector3 normalScale;

    public void OnPointerEnter(PointerEventData eventData)
    {
        normalScale = transform.localScale;
        transform.localScale = normalScale * hoverScale;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = normalScale;
    }
}
}
