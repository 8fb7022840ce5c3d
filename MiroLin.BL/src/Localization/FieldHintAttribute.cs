using System;

namespace MiroLin.BL.Localization
{
    /// <summary>
    /// Атрибут для указания локализованного поясняющего текста на форме редактирования
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FieldHintAttribute : BaseLocalizedMessageAttribute
    {
        /// <summary>
        /// Hint text is looked up by key in the given resource type and shown under the field on
        /// the edit form.
        /// </summary>
        public FieldHintAttribute(string key, Type resType) : base(key, resType) { }
    }
}
