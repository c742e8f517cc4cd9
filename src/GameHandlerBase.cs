using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

namespace Beldator.PlayIt
{
/// <summary>
/// Starts, wins and fails a game, and restarts it by reloading the scene.
/// </summary>
public abstract class GameHandlerBase : MonoBehaviour
{
    public event EmptyEvent onGameStarted;
    public event EmptyEvent onGameWon;
    public event EmptyEvent onGameFailed;

    protected float timer;

    public float Timer
    {
        get { return timer; }
    }

    public abstract int NumPoints
    {
        get;
    }

    public virtual void StartGame()
    {
        Raise(onGameStarted);
    }

    public virtual void WinGame()
    {
        Raise(onGameWon);
    }

    public virtual void GameFailed()
    {
        Raise(onGameFailed);
    }

    protected IEnumerator DelayMethod(EmptyEvent method, float delay)
    {
        yield return new WaitForSeconds(delay);
        Raise(method);
    }

    /// <summary>
    /// Reloads the active scene, so the next game starts from a new scene.
    /// </summary>
    protected IEnumerator DelayRestart(float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void Raise(EmptyEvent gameEvent)
    {
        if (gameEvent != null)
        {
            gameEvent.Invoke();
        }
    }
}
}
