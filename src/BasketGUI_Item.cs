using UnityEngine.UI;
using UnityEngine;

namespace Beldator.PlayIt
{
/// <summary>
/// A button of the solve GUI holding an entity, with a Text for its result.
/// </summary>
public class BasketGUI_Item : MonoBehaviour
{
    [SerializeField] public BasketEntity entity;

    [SerializeField] public Text resultText;

    public void UpdateResult(BasketItemResult result)
    {
        resultText.text = result == BasketItemResult.Empty ? string.Empty : result.ToString();
    }

    /// <summary>
    /// Adds the correct place, counted from 1.
    /// </summary>
    public void UpdateResultCorrectPlaceText(int index)
    {
        resultText.text += " (" + (index + 1) + ")";
    }

    public void ToggleInteractable()
    {
        // a queue button already removed stays subscribed to the handler's events
        if (this)
        {
            Button button = GetComponent<Button>();
            button.interactable = !button.interactable;
        }
    }
}
}
