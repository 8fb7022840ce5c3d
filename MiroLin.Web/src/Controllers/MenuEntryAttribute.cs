/*
 * Marks an action method as a menu entry. Both flags default to true unless they are set through
 * the two-argument constructor or as named properties.
 */
using System;

namespace MiroLin.Web.Controllers
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MenuEntryAttribute : Attribute
    {
        public bool IsVisibleByDefault { get; set; } = true;
        public bool HasFilters { get; set; } = true;

        public MenuEntryAttribute() { }
        public MenuEntryAttribute(bool isVisibleByDefault, bool hasFilters = true)
        {
            IsVisibleByDefault = isVisibleByDefault;
            HasFilters = hasFilters;
        }
    }
}
