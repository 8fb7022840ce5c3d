/*
 * Marker for classes; exported types that carry it are gathered per assembly by
 * GetNotInspectedTypes.
 */
using System;

namespace MiroLin.Tools
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class NotInspectTypeAttribute : Attribute
    {
    }
}
