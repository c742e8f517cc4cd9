// Stand-in for the Unity engine's UnityEngine.Component: only what this project calls.
namespace UnityEngine
{
public class Component : Object
{
    internal GameObject owner;

    public GameObject gameObject
    {
        get { return owner; }
    }

    public Transform transform
    {
        get { return owner.transform; }
    }

    public T GetComponent<T>()
    {
        return owner.GetComponent<T>();
    }

    public T[] GetComponents<T>()
    {
        return owner.GetComponents<T>();
    }

    public T GetComponentInChildren<T>()
    {
        return owner.GetComponentInChildren<T>();
    }
}
}
