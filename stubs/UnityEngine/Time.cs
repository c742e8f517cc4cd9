// Stand-in for the Unity engine's UnityEngine.Time: set by the stand-in's frame loop.
namespace UnityEngine
{
public static class Time
{
    public static float deltaTime { get; internal set; }

    public static float time { get; internal set; }
}
}
