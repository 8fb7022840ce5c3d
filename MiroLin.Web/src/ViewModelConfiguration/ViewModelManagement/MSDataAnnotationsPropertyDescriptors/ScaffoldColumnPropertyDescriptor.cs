/*
 * Adds a ScaffoldColumnAttribute with the given flag to a property descriptor and returns the same
 * descriptor, so it can be chained after other Set... calls.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    public static class ScaffoldColumnPropertyDescriptor
    {
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetScaffoldColumn
            (this PropertyMetadataDescriptor propertyDescriptor, bool scaffold)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            // The flag is passed through unchanged: SetScaffoldColumn(false) yields an attribute
            // whose Scaffold property reads false.
            propertyDescriptor.AddAttribute(new ScaffoldColumnAttribute(scaffold));
            return propertyDescriptor;
        }
    }
}
