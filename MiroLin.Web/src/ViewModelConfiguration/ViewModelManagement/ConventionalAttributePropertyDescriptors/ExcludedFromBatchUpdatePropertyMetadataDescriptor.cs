/*
 * Fluent extension that attaches the batch-update exclusion attribute to a property descriptor.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class ExcludedFromBatchUpdatePropertyMetadataDescriptor
    {
        /// <summary>
        /// Exclude Property from BatchUpdate, Value = True by default
        /// </summary>
        public static PropertyMetadataDescriptor SetExcludedFromBatchUpdate(
            this PropertyMetadataDescriptor propertyDescriptor, bool isToExclude = true)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            // False adds nothing and, unlike SetDeletableOnly, does not remove an attribute added
            // earlier.
            if (isToExclude)
                propertyDescriptor.AddAttribute(new ExcludeFromUIBatchUpdateAttribute());

            return propertyDescriptor;
        }
    }
}
