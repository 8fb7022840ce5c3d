/*
 * Fluent extension that throws on a null descriptor, attaches a
 * LookupPropertyAutocompleteAttribute for one property path and filter operator, and returns the
 * descriptor for chaining.
 */
using MiroLin.BL;
using MiroLin.Tools;
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class LookupPropertyAutocompletePropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetPropertyAutocompleteFilter(this PropertyMetadataDescriptor propertyDescriptor, FilterOperator @operator, PropertyPathInfo propertyPath)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");

            propertyDescriptor.AddAttribute(new LookupPropertyAutocompleteAttribute(@operator, propertyPath));
            return propertyDescriptor;
        }
    }
}
