// Stand-in for the Unity engine's UnityEngine.Sprite: a named blank placeholder, no image.
namespace UnityEngine
{
public sealed class Sprite : Object
{
}
}
