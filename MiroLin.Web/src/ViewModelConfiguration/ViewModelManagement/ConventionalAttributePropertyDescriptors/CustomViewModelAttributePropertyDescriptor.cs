/*
 * Extension that attaches a CustomViewModelAttribute carrying a configurator type, then returns
 * the descriptor for chaining.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class CustomViewModelAttributePropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetCustomViewModelAttribute(this PropertyMetadataDescriptor propertyDescriptor,
            Type viewModelConfigurator)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // A null type adds nothing and raises no error, so the call does nothing when there is
            // no configurator.
            if (viewModelConfigurator != null)
            {
                propertyDescriptor
          .AddAttribute(new CustomViewModelAttribute(viewModelConfigurator));
            }
            return propertyDescriptor;
        }
    }
}
