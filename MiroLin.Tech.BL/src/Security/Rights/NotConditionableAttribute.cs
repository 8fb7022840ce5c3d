using System;

namespace MiroLin.Tech.BL.Security.Rights
{
    [Flags]
    public enum Policy
    {
        SecPolicy = 1,
        XEyePolicy = 2
    }

    /// <summary>The right class cannot get conditions in the given policies.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NotConditionableAttribute : Attribute
    {
        public NotConditionableAttribute(Policy policiesFor = Policy.SecPolicy | Policy.XEyePolicy) { PoliciesFor = policiesFor; }

        public Policy PoliciesFor { get; }
    }
}
