using System;
using System.ComponentModel;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Установка отображаемого имени
    /// </summary>
    public static class DisplayNamePropertyDescriptor
    {
        /// <summary>
        /// Установка отображаемого имени
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="displayName">имя отображения</param>
        public static PropertyMetadataDescriptor SetDisplayName
            (this PropertyMetadataDescriptor propertyDescriptor, string displayName)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // Appended without the replace flag; the overload below with doReplace decides whether
            // an earlier display name is dropped.
            propertyDescriptor.AddAttribute(new DisplayNameAttribute(displayName));
            return propertyDescriptor;
        }


        /// <summary>
        /// Установка отображаемого имени
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="displayName">имя отображения</param>
        /// <param name="doReplace">Заменить</param>
        public static PropertyMetadataDescriptor SetDisplayName
            (this PropertyMetadataDescriptor propertyDescriptor, string displayName, bool doReplace)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));
            // doReplace is passed straight to AddAttribute, which decides whether an earlier
            // display name is replaced.
            propertyDescriptor.AddAttribute(new DisplayNameAttribute(displayName), doReplace);
            return propertyDescriptor;
        }
    }
}
