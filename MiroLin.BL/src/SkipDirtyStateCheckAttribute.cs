/*
 * Marker attribute allowed only on properties; it carries no data.
 */
using System;

namespace MiroLin.BL
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SkipDirtyStateCheckAttribute : Attribute
    {
    }
}
