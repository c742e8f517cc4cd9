// Stand-in for the Unity engine's UnityEngine.Random: only what this project calls.
namespace UnityEngine
{
public static class Random
{
    private static readonly System.Random generator = new System.Random();

    public static float Range(float min, float max)
    {
        return min + (float)generator.NextDouble() * (max - min);
    }
}
}
