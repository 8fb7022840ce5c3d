/*
 * Fluent extension that attaches an ImportablePropertyAttribute with the given filter parameters
 * and returns the descriptor for chaining; filterParameters is not validated.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class ImportablePropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetImportable(this PropertyMetadataDescriptor propertyDescriptor, EntityFilterParameters filterParameters)
        {
            if (propertyDescriptor == null)
                throw new System.ArgumentNullException(nameof(propertyDescriptor));

            propertyDescriptor.AddAttribute(new ImportablePropertyAttribute(filterParameters));
            return propertyDescriptor;
        }
    }
}
