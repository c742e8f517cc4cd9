// Stand-in for the Unity engine's UnityEngine.Object: only what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
public class Object
{
    public string name;

    internal bool destroyed;

    public static bool operator ==(Object a, Object b)
    {
        return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    public static implicit operator bool(Object obj)
    {
        return !IsNull(obj);
    }

    public override bool Equals(object other)
    {
        return ReferenceEquals(this, other);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    private static bool IsNull(Object obj)
    {
        return ReferenceEquals(obj, null) || obj.destroyed;
    }

    /// <summary>
    /// Clones the original's whole GameObject with its children and returns the clone's counterpart
    /// of original. The clone has no parent and keeps activeSelf.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object
    {
        GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
        var map = new Dictionary<Object, Object>();
        CloneHierarchy(source, map);
        foreach (var pair in map.Where(pair => pair.Key is Component))
        {
            CopyFields(pair.Key, pair.Value, map);
        }
        return (T)map[original];
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        T clone = Instantiate(original);
        Transform transform = clone is GameObject go ? go.transform : ((Component)(Object)clone).transform;
        transform.position = position;
        transform.localRotation = rotation;
        return clone;
    }

    /// <summary>
    /// Unity destroys an object only at the end of the current frame; this stub destroys it at once
    /// and, for a GameObject, detaches it from its parent straight away.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj is GameObject go)
        {
            go.transform.SetParent(null, false);
            go.DestroyHierarchy();
        }
        else
        {
            ((Component)obj).gameObject.components.Remove((Component)obj);
            obj.destroyed = true;
        }
    }

    /// <summary>
    /// The components of type T on every active object.
    /// </summary>
    public static T[] FindObjectsOfType<T>()
    {
        return GameObject.all.Where(go => go.activeInHierarchy)
            .SelectMany(go => go.components.OfType<T>()).ToArray();
    }

    private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
    {
        // Unity names a clone after its original with "(Clone)" appended; this stub keeps the
        // original name unchanged.
        var clone = new GameObject(source.name);
        clone.SetActive(source.activeSelf);
        map[source] = clone;
        map[source.transform] = clone.transform;
        foreach (var component in source.components.Skip(1))
        {
            map[component] = clone.Add((Component)Activator.CreateInstance(component.GetType()));
        }
        foreach (var child in source.transform.children)
        {
            CloneHierarchy(child.gameObject, map).transform.SetParent(clone.transform, false);
        }
        return clone;
    }

    /// <summary>
    /// Copies the public and [SerializeField] fields, own and inherited, delegates and
    /// [NonSerialized] aside.
    /// </summary>
    private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
    {
        for (Type type = source.GetType(); type != null && type != typeof(Object); type = type.BaseType)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var field in type.GetFields(flags))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    && !field.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
        }
    }

    /// <summary>
    /// References inside the cloned hierarchy point to the clone's counterparts, lists become new
    /// lists and [Serializable] plain classes are deep-copied.
    /// </summary>
    private static object CopyValue(object value, Dictionary<Object, Object> map)
    {
        if (value is Object obj)
        {
            return map.TryGetValue(obj, out var counterpart) ? counterpart : obj;
        }
        // Unity's copy also gives arrays new copies; here only generic lists are copied, so an
        // array field of a clone shares the original's array.
        if (value is IList list && value.GetType().IsGenericType)
        {
            var copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (var item in list)
            {
                copy.Add(CopyValue(item, map));
            }
            return copy;
        }
        if (value != null && !(value is string) && value.GetType().IsClass
            && value.GetType().IsDefined(typeof(SerializableAttribute), false))
        {
            var copy = Activator.CreateInstance(value.GetType());
            CopyFields(value, copy, map);
            return copy;
        }
        return value;
    }
}
}
