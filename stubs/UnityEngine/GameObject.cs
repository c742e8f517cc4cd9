// Stand-in for the Unity engine's UnityEngine.GameObject: only what this project calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
public sealed class GameObject : Object
{
    /// <summary>
    /// Every live object, in creation order: the frame loop and scene loading walk it.
    /// </summary>
    internal static readonly List<GameObject> all = new List<GameObject>();

    internal readonly List<Component> components = new List<Component>();

    private bool active = true;

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        // Stand-in: every object's transform is a RectTransform, as on a UI canvas.
        Add(new RectTransform());
        all.Add(this);
    }

    public Transform transform
    {
        get { return (Transform)components[0]; }
    }

    public bool activeSelf
    {
        get { return active; }
    }

    public bool activeInHierarchy
    {
        get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public void SetActive(bool value)
    {
        active = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        return (T)Add(new T());
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public T[] GetComponents<T>()
    {
        return components.OfType<T>().ToArray();
    }

    /// <summary>
    /// Looks on this object first, then depth-first through its children.
    /// </summary>
    public T GetComponentInChildren<T>()
    {
        T found = GetComponent<T>();
        for (int i = 0; found == null && i < transform.childCount; i++)
        {
            found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
        }
        return found;
    }

    internal Component Add(Component component)
    {
        component.owner = this;
        components.Add(component);
        return component;
    }

    internal void DestroyHierarchy()
    {
        foreach (var child in transform.children.ToList())
        {
            child.gameObject.DestroyHierarchy();
        }
        components.ForEach(component => component.destroyed = true);
        destroyed = true;
        all.Remove(this);
    }
}
}
