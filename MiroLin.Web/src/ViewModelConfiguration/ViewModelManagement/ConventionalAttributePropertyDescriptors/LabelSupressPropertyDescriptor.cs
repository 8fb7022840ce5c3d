/*
 * Extension that attaches a LabelSupressAttribute to a descriptor and returns it for chaining.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class LabelSupressPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetLabelSupress(this PropertyMetadataDescriptor propertyDescriptor, bool labelSupress = true, bool isCustomLabel = false)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // With the defaults, SetLabelSupress() records suppression as true and custom label as
            // false.
            propertyDescriptor
                .AddAttribute(new LabelSupressAttribute(labelSupress, isCustomLabel));
            return propertyDescriptor;
        }
    }
}
