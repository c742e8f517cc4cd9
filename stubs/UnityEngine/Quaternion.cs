// Stand-in for the Unity engine's UnityEngine.Quaternion: only what this project calls.
using System;

namespace UnityEngine
{
public struct Quaternion
{
    public float x;
    public float y;
    public float z;
    public float w;

    public static readonly Quaternion identity = new Quaternion { w = 1 };

    /// <summary>
    /// A rotation of angle degrees around axis.
    /// </summary>
    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        float half = angle * MathF.PI / 360f;
        float length = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
        float s = MathF.Sin(half) / length;
        return new Quaternion { x = axis.x * s, y = axis.y * s, z = axis.z * s, w = MathF.Cos(half) };
    }
}
}
