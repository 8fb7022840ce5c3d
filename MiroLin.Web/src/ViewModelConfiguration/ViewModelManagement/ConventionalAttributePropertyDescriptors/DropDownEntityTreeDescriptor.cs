/*
 * Configures a property as an entity-tree drop-down: it adds a DropDownEntityTreeAttribute that
 * keeps the PropertyPathInfo and sets a custom data type; the attribute's Process sets the
 * template hint to its own class name and stores itself in AdditionalValues under that hint.
 */
using System;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    /// <summary>
    /// Заполнить селект значением
    /// </summary>
    public static class DropDownEntityTreeDescriptor
    {
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="ppi">Пусть свойства сущности</param>
        public static PropertyMetadataDescriptor SetDropDownEntityTree(this PropertyMetadataDescriptor propertyDescriptor, PropertyPathInfo ppi)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            // A null path is rejected here instead of being stored in the attribute.
            if (ppi is null)
            {
                throw new ArgumentNullException(nameof(ppi));
            }
            propertyDescriptor.AddAttribute(new DropDownEntityTreeAttribute(ppi));
            // SetCustomDataType sets the custom type to None, removes any conventional data-type
            // attribute, then adds a DataTypeAttribute named DropDownEntityTree.
            propertyDescriptor.SetCustomDataType("DropDownEntityTree", CustomType.None);
            return propertyDescriptor;
        }
    }
}
