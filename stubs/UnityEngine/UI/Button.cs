// Stand-in for the Unity engine's UnityEngine.UI.Button: only what this project calls.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
public class Button : MonoBehaviour, IPointerClickHandler
{
    public bool interactable = true;
    public UnityEvent onClick = new UnityEvent();

    /// <summary>
    /// The Image beside it.
    /// </summary>
    public Image image
    {
        get { return GetComponent<Image>(); }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (interactable)
        {
            onClick.Invoke();
        }
    }
}
}
