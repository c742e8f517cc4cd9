// Stand-in only: Unity runs its frame loop itself. One call runs one frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
public static class EngineLoop
{
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

    private static readonly Dictionary<(System.Type, string), MethodInfo> messages =
        new Dictionary<(System.Type, string), MethodInfo>();

    /// <summary>
    /// Calls Start once on each active and enabled MonoBehaviour before its first Update, then
    /// Update on each, then resumes the coroutines that are due.
    /// </summary>
    public static void RunFrame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (var behaviour in behaviours.Where(b => !b.started && IsRunning(b)))
        {
            behaviour.started = true;
            SendMessage(behaviour, "Start");
        }
        foreach (var behaviour in behaviours.Where(b => b.started && IsRunning(b)))
        {
            SendMessage(behaviour, "Update");
        }
        foreach (var coroutine in coroutines.ToList())
        {
            if (coroutine.Stopped)
            {
                coroutines.Remove(coroutine);
            }
            else if (Time.time >= coroutine.resumeAt)
            {
                coroutine.Step();
            }
        }
    }

    private static bool IsRunning(MonoBehaviour behaviour)
    {
        return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Finds the method by name on the class or its bases, public or not.
    /// </summary>
    private static void SendMessage(MonoBehaviour behaviour, string name)
    {
        var key = (behaviour.GetType(), name);
        if (!messages.TryGetValue(key, out var method))
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                method = type.GetMethod(name, flags, System.Type.EmptyTypes);
            }
            messages[key] = method;
        }
        method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
}
