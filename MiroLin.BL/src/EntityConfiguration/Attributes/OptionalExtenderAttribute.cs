/*
 * Marker attribute for classes with no members; its presence is all it conveys.
 */
using System;
using JetBrains.Annotations;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    [UsedImplicitly]
    public sealed class OptionalExtenderAttribute : Attribute
    {
    }
}
