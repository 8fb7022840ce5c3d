/*
 * Hides a property by adding an MVC HiddenInputAttribute and, for reference types other than
 * string, a HiddenCustomInputAttribute that puts its key into the metadata's AdditionalValues.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Скрытый ввод метаданных
    /// </summary>
    public static class HiddenInputPropertyDescriptor
    {
        /// <summary>
        /// Установка параметоров ввода
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        public static PropertyMetadataDescriptor SetHiddenInput(this PropertyMetadataDescriptor propertyDescriptor,
            bool displayValue = false, bool isToHide = true)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            // With isToHide false nothing is added and the descriptor is returned unchanged.
            if (!isToHide)
            {
                return propertyDescriptor;
            }

            // isToHide is always true at this point, so the second AddAttribute argument is true
            // on every call made here.
            propertyDescriptor.AddAttribute(new HiddenInputAttribute() { DisplayValue = displayValue }, isToHide);

            var propType = propertyDescriptor.PropertyType;
            // Example: int, int? and DateTime are value types and string is excluded, so they get
            // only HiddenInputAttribute; a class-typed property gets both attributes.
            if (!propType.IsValueType && propType != typeof(string))
            {
                propertyDescriptor.AddAttribute(new HiddenCustomInputAttribute());
            }
            return propertyDescriptor;
        }

    }
}
