using System;

namespace ZenreLin
{
    /// <summary>Marks an int field as a physics layer, which the inspector shows by name.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class LayerAttribute : Attribute
    {
    }
}
