// Stand-in for the Unity engine's UnityEngine.Behaviour: only what this project calls.
namespace UnityEngine
{
public class Behaviour : Component
{
    public bool enabled = true;
}
}
