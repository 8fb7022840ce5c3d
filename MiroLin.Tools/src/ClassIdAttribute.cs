using System;

namespace MiroLin.Tools
{
    /// <summary>
    /// Stable id of a class or interface, used in place of its type name in stored paths and settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Struct, Inherited = false)]
    public sealed class ClassIdAttribute : Attribute
    {
        public ClassIdAttribute(string id)
        {
            Id = new Guid(id);
        }

        public Guid Id { get; }
    }
}
