// Stand-in for the Unity engine's UnityEngine.Coroutine: a running routine and when it resumes.
using System.Collections;

namespace UnityEngine
{
public sealed class Coroutine
{
    private readonly MonoBehaviour owner;
    private readonly IEnumerator routine;

    internal float resumeAt;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
    }

    internal bool Stopped
    {
        get { return owner == null; }
    }

    /// <summary>
    /// Resumes the routine; it stops when it ends or has destroyed its own object.
    /// </summary>
    internal void Step()
    {
        if (!routine.MoveNext() || Stopped)
        {
            EngineLoop.coroutines.Remove(this);
            return;
        }
        var wait = routine.Current as WaitForSeconds;
        resumeAt = Time.time + (wait == null ? 0f : wait.seconds);
    }
}
}
