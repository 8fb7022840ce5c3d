/*
 * Fluent extensions that attach a HiddenPlaceholderAttribute to a property descriptor, with either
 * the default count of one or an explicit count.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class HiddenPlaceholderPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetFollowingHiddenPlaceholder(
            this PropertyMetadataDescriptor propertyDescriptor)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            // Has the same effect as the count overload with 1, through the attribute's
            // parameterless constructor.
            propertyDescriptor.AddAttribute(new HiddenPlaceholderAttribute());
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetFollowingHiddenPlaceholder(
            this PropertyMetadataDescriptor propertyDescriptor, int count)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            propertyDescriptor.AddAttribute(new HiddenPlaceholderAttribute(count));
            return propertyDescriptor;
        }
    }
}
