/*
 * Copies the given formatting options into one DisplayFormatAttribute on the property descriptor
 * and returns the descriptor for chaining.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Формат отображения
    /// </summary>
    public static class DisplayFormatPropertyDescriptor
    {
        /// <summary>
        /// Установка формата отображения
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        public static PropertyMetadataDescriptor SetDisplayFormat
            (this PropertyMetadataDescriptor propertyDescriptor, bool applyFormatInEditMode = false, bool convertEmptyStringToNull = false,
            string dataFormatString = null, bool hHtmlEncode = false, string nullDisplayText = null)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // Every option has a default, so SetDisplayFormat(dataFormatString: "{0:N2}") gives an
            // attribute with only that format string set, null texts and all flags false,
            // HtmlEncode included, although a bare DisplayFormatAttribute starts with HtmlEncode
            // true.
            propertyDescriptor.AddAttribute(new DisplayFormatAttribute()
            {
                ApplyFormatInEditMode = applyFormatInEditMode,
                ConvertEmptyStringToNull = convertEmptyStringToNull,
                DataFormatString = dataFormatString,
                HtmlEncode = hHtmlEncode,
                NullDisplayText = nullDisplayText
            });
            return propertyDescriptor;
        }
    }
}
