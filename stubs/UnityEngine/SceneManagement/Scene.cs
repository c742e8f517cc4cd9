// Stand-in for the Unity engine's UnityEngine.SceneManagement.Scene: only what this project calls.
namespace UnityEngine.SceneManagement
{
public struct Scene
{
    public int buildIndex;
}
}
