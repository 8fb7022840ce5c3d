/*
 * Internal extension that attaches a FieldsPrefixAttribute with the given prefix to a descriptor.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    internal static class FieldsPrefixAttributeDescriptor
    {
        public static PropertyMetadataDescriptor SetFieldsPrefix(this PropertyMetadataDescriptor propertyDescriptor, string prefix)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // The result of AddAttribute is returned directly for chaining.
            return propertyDescriptor.AddAttribute(new FieldsPrefixAttribute(prefix));
        }
    }
}
