/*
 * Marks a property for custom batch update by adding a CustomBatchUpdateAttribute, whose Process
 * stores true under the CustomBatchUpdate key in the metadata's AdditionalValues.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{

    public static class CustomBatchUpdatePropertyDeascriptor
    {
        /// <summary>
        /// Установка кастомного изменения
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetCustomBatchUpdate(this PropertyMetadataDescriptor propertyDescriptor)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // The descriptor itself is returned, so this call can be chained with other Set...
            // extensions on the same property.
            propertyDescriptor.AddAttribute(new CustomBatchUpdateAttribute());
            return propertyDescriptor;
        }
    }
}
