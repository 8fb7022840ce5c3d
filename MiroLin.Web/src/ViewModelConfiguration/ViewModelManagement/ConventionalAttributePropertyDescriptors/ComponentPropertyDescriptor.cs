/*
 * Extension that sets a property up to render as "ComponentCardForm" and marks it complex, then
 * returns the descriptor.
 */
using System;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class ComponentPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetPropertyComponent(this PropertyMetadataDescriptor propertyDescriptor)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            propertyDescriptor
              .SetUIHint("ComponentCardForm");
            // No prefix is passed, so the complex key falls back to TemplateHint; if the UI hint
            // above reaches TemplateHint first, the key becomes "ComponentCardForm_IsComplex".
            propertyDescriptor
                .SetPropertyComplex();
            return propertyDescriptor;
        }
    }
}
