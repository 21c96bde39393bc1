// Stand-in for the Unity engine (not rebuilt): inspector and component attributes.
using System;

namespace UnityEngine
{
    /// <summary>
    /// In Unity, HeaderAttribute and SpaceAttribute derive from PropertyAttribute; this stub's
    /// derive from Attribute directly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        internal readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        internal readonly float height;
        public SpaceAttribute() : this(8f) { }
        /// <summary>
        /// This constructor is internal here, while Unity's is public.
        /// </summary>
        internal SpaceAttribute(float height) { this.height = height; }
    }

    /// <summary>AddComponent first adds the required component when the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        /// <summary>
        /// Unity also has two- and three-type constructors; this stub takes one type.
        /// </summary>
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}
