using System;

namespace MiroLin.BL.Localization
{
    /// <summary>
    /// Отобразить по-свойству название связанного с ним типа сущности
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyTypeDisplayNameAsPropDisplayNameAttribute : Attribute
    {
        /// <summary>
        /// Only a marker with no data; its presence on a property is the whole signal.
        /// </summary>
        public PropertyTypeDisplayNameAsPropDisplayNameAttribute() { }
    }
}
