using System;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>The entity class (its class id) whose filters an IFilterValidator checks; it is registered under "IFilterValidator:" + EntityId.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FilterValidatorApplicabilityAttribute : Attribute
    {
        public string EntityId { get; set; }
        public string EntityPathSuffix { get; set; }
    }
}
