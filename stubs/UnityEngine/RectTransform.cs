// Stand-in for the Unity engine's UnityEngine.RectTransform: a Transform, nothing more.
namespace UnityEngine
{
public class RectTransform : Transform
{
}
}
