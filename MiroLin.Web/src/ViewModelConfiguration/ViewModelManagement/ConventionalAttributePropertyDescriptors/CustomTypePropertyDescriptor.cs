/*
 * Extension that adds a CustomTypeAttribute to a descriptor and returns it; when asked, it first
 * calls RemoveExistingAttribute for that attribute type.
 */
using System;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class CustomTypePropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetCustomType(this PropertyMetadataDescriptor propertyDescriptor, CustomType customType, bool isComplex = false, bool replaceExisting = false)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // With replaceExisting false nothing is removed first. Every CustomTypeAttribute adds
            // the same "CustomType" key, so processing two of them on one metadata makes the
            // dictionary Add throw; passing true avoids this.
            if (replaceExisting)
            {
                propertyDescriptor.RemoveExistingAttribute<CustomTypeAttribute>();
            }

            propertyDescriptor
                .AddAttribute(new CustomTypeAttribute(customType, isComplex));
            return propertyDescriptor;
        }
    }
}
