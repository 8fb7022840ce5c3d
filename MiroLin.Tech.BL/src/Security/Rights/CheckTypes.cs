using System;

namespace MiroLin.Tech.BL.Security.Rights
{
    /// <summary>Kinds of conditions a security policy may set on a right.</summary>
    [Flags]
    public enum CheckTypes
    {
        NonApplicable = 1,
        Property = 2,
        Entity = 4,
        Collection = 8,
        Security = 16,
        ManageByUsers = 32,
        Custom = 64,
        RUD = Property | Entity | Collection,
        Default = NonApplicable | RUD,
        MemberOfXEyePolicy = NonApplicable | Property | Entity
    }

    /// <summary>The condition kinds a right class allows (without it: CheckTypes.Default).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CheckTypesAttribute : Attribute
    {
        public CheckTypesAttribute(CheckTypes checkTypes) { CheckTypes = checkTypes; }

        public CheckTypes CheckTypes { get; }
    }
}
