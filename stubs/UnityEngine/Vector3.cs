// Stand-in for the Unity engine's UnityEngine.Vector3: only what this project calls.
namespace UnityEngine
{
public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public static readonly Vector3 forward = new Vector3(0, 0, 1);

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Vector3 operator *(Vector3 v, float factor)
    {
        return new Vector3(v.x * factor, v.y * factor, v.z * factor);
    }
}
}
