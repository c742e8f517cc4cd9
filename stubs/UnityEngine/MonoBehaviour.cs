// Stand-in for the Unity engine's UnityEngine.MonoBehaviour: only what this project calls.
using System.Collections;

namespace UnityEngine
{
public class MonoBehaviour : Behaviour
{
    internal bool started;

    /// <summary>
    /// Runs the routine up to its first yield at once; the frame loop resumes it.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine(this, routine);
        EngineLoop.coroutines.Add(coroutine);
        coroutine.Step();
        return coroutine;
    }
}
}
