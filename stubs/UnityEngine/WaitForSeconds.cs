// Stand-in for the Unity engine's UnityEngine.WaitForSeconds: only what this project calls.
namespace UnityEngine
{
public sealed class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}
}
