// Stand-in for the Unity engine's UnityEngine.SerializeField: marks a field that a clone copies.
using System;

namespace UnityEngine
{
[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}
}
