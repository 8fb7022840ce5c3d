/*
 * Marker attribute that may be put on enum types; it carries no data.
 */
using System;
using JetBrains.Annotations;

namespace MiroLin.BL.Direction
{
    [AttributeUsage(AttributeTargets.Enum)]
    [UsedImplicitly]
    public sealed class DirectionEnumAttribute : Attribute
    {
    }
}
