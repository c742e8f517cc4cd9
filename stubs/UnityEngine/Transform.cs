// Stand-in for the Unity engine's UnityEngine.Transform: position only, no rotation or scale
// applied to children.
using System.Collections.Generic;

namespace UnityEngine
{
public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);

    internal readonly List<Transform> children = new List<Transform>();

    public Transform parent { get; private set; }

    /// <summary>
    /// The parent's position plus localPosition.
    /// </summary>
    public Vector3 position
    {
        get { return parent == null ? localPosition : parent.position + localPosition; }
        set { localPosition = parent == null ? value : value - parent.position; }
    }

    public int childCount
    {
        get { return children.Count; }
    }

    public Transform GetChild(int index)
    {
        return children[index];
    }

    public int GetSiblingIndex()
    {
        return parent == null ? 0 : parent.children.IndexOf(this);
    }

    /// <summary>
    /// With worldPositionStays false the local values are kept.
    /// </summary>
    public void SetParent(Transform newParent, bool worldPositionStays = true)
    {
        Vector3 world = position;
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
        if (worldPositionStays)
        {
            position = world;
        }
    }
}
}
