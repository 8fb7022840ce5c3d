/*
 * Extension that attaches a CustomStringListAttribute, holding the item delegate and the
 * empty-item flag, and returns the descriptor for chaining.
 */
using System;
using System.Collections.Generic;
using MiroLin.Web.Models;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class CustomStringListPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetCustomStringList(this PropertyMetadataDescriptor propertyDescriptor,
            Func<IList<CustomStringListItem>> delegatFunc, bool includeEmpty = false)
        {

            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // The delegate is stored here, not run; it runs each time the attribute is processed,
            // so the list reflects the data at that moment.
            propertyDescriptor
                .AddAttribute(new CustomStringListAttribute(delegatFunc, includeEmpty));
            return propertyDescriptor;
        }
    }
}
