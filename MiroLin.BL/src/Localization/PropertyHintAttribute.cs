/*
 * Marks a property with a localized hint. Both constructors pass everything to
 * BaseLocalizedMessageAttribute, either a resource key or a format with its arguments, along with
 * the resource type.
 */
using System;

namespace MiroLin.BL.Localization
{
    /// <summary>
    /// Вывести по-свойству подсказку
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyHintAttribute : BaseLocalizedMessageAttribute
    {
        #region constructors
        public PropertyHintAttribute(string key, System.Type type) : base(key, type) { }
        public PropertyHintAttribute(string format, string[] args, System.Type type) : base(format, args, type) { }
        #endregion
    }
}
