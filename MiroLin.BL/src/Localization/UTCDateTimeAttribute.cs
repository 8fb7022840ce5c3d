/*
 * Declares an empty marker attribute that applies to properties.
 */
using System;

namespace MiroLin.BL.Localization
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class UTCDateTimeAttribute : Attribute
    {
    }
}
