/*
 * Extension that attaches a DefaultNullDisplayValueAttribute with the given text to a descriptor
 * and returns it for chaining.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class DefaultNullDisplayValuePropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetDefaultNullDisplayValue(this PropertyMetadataDescriptor propertyDescriptor, string nullDisplayValue)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // nullDisplayValue is not checked, so null passes unchanged into the attribute.
            propertyDescriptor
                .AddAttribute(new DefaultNullDisplayValueAttribute(nullDisplayValue));
            return propertyDescriptor;
        }
    }
}
