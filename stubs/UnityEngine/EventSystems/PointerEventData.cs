// Stand-in for the Unity engine's UnityEngine.EventSystems.PointerEventData: only what this
// project calls.
namespace UnityEngine.EventSystems
{
public class PointerEventData
{
    public GameObject pointerDrag;
    public Vector2 delta;
}
}
