// Stand-in for the Unity engine's UnityEngine.Mathf: only what this project calls.
using System;

namespace UnityEngine
{
public static class Mathf
{
    public static int Min(int a, int b)
    {
        return Math.Min(a, b);
    }

    public static int Max(int a, int b)
    {
        return Math.Max(a, b);
    }

    public static int FloorToInt(float f)
    {
        return (int)Math.Floor(f);
    }
}
}
