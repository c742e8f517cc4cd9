/*
 * Start subscribes to the handler's win and fail events, which overwrite stateText with a fixed
 * message, while ToggleVisibility flips the object's active state.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Beldator.PlayIt
{
/// <summary>
/// A GUI of one handler, showing the game's state in stateText.
/// </summary>
public abstract class GUIBase<T> : MonoBehaviour where T : GameHandlerBase
{
    [SerializeField] public T handler;

    [SerializeField] public Text stateText;

    protected virtual void Start()
    {
        // handler must be set before Start runs.
        handler.onGameWon += OnGameWin;
        handler.onGameFailed += OnGameFailed;
    }

    public void ToggleVisibility()
    {
        // Flips activeSelf, so two calls bring it back.
        gameObject.SetActive(!gameObject.activeSelf);
    }

    protected virtual void OnGameWin()
    {
        stateText.text = "WON!";
    }

    protected virtual void OnGameFailed()
    {
        stateText.text = "LOST!";
    }
}
}
