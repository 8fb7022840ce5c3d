/*
 * Adds a DescriptionAttribute to a property descriptor unless the text is blank, and returns the
 * descriptor for chaining.
 */
using System;
using System.ComponentModel;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Описание параметра
    /// </summary>
    public static class DescriptionPropertyDescriptor
    {
        /// <summary>
        /// Установка описания
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="descroption">Описание</param>
        public static PropertyMetadataDescriptor SetPropertyDescription
            (this PropertyMetadataDescriptor propertyDescriptor, string descroption)
        {
            // The descriptor check comes first, so a null descriptor throws even when the
            // description is blank.
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // Null, empty or whitespace-only text such as "  " adds nothing, and the descriptor is
            // returned unchanged.
            if (!string.IsNullOrWhiteSpace(descroption))
            {
                propertyDescriptor.AddAttribute(
                    new DescriptionAttribute(descroption));
            }
            return propertyDescriptor;
        }
    }
}
