/*
 * Class-level attribute carrying a group name that is set once at construction and can't change
 * afterwards.
 */
using System;

namespace MiroLin.BL
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class MappingGroupAttribute : Attribute
    {
        public string GroupName { get; }
        public MappingGroupAttribute(string groupName)
        {
            // A null, empty or whitespace-only name throws ArgumentException before GroupName is
            // assigned.
            if (string.IsNullOrWhiteSpace(groupName))
                throw new ArgumentException("Name of the group can't be null or whitespace!",nameof(groupName));
            GroupName = groupName;
        }
    }
}
