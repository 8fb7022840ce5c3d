/*
 * Extension that attaches a TableEmptyColAttribute with the given colspan to a descriptor and
 * returns it.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class TableEmptyColPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetTableEmptyCol(this PropertyMetadataDescriptor propertyDescriptor, int colspan)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // Every colspan is attached, including zero or negative; unlike SetTableRowspan, there
            // is no minimum.
            propertyDescriptor
                .AddAttribute(new TableEmptyColAttribute(colspan));

            return propertyDescriptor;
        }
    }
}
