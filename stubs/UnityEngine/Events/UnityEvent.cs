// Stand-in for the Unity engine's UnityEngine.Events.UnityEvent: listeners added at run time,
// which a clone does not share.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
[Serializable]
public class UnityEvent
{
    private readonly List<Action> listeners = new List<Action>();

    public void AddListener(Action call)
    {
        listeners.Add(call);
    }

    public void Invoke()
    {
        foreach (var call in listeners.ToArray())
        {
            call();
        }
    }
}
}
