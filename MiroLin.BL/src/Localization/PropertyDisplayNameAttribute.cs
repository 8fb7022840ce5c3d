using System;

namespace MiroLin.BL.Localization
{
    /// <summary>The localized caption of a property (a job parameter), by its resource key.</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class PropertyDisplayNameAttribute : BaseLocalizedMessageAttribute
    {
        public PropertyDisplayNameAttribute(string key, Type type) : base(key, type) { }

        public string GetPropertyDisplayName() => GetLocalizedMessage();
    }
}
