/*
 * Extensions that attach a LookupPropertyPrefilterAttribute to a descriptor and return it for
 * chaining. The filter comes either as fixed parameters or as a delegate that produces them.
 */
using System;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class LookupPropertyPrefilterDescriptor
    {
        /// <summary>
        /// The fixed parameters object is stored as given and shared by every processing of this
        /// attribute.
        /// </summary>
        public static PropertyMetadataDescriptor SetLookupPropertyFilters(this PropertyMetadataDescriptor propertyDescriptor,
            EntityFilterParameters filterParameters)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            propertyDescriptor
                .AddAttribute(new LookupPropertyPrefilterAttribute(filterParameters));
            return propertyDescriptor;
        }

        /// <summary>
        /// The delegate is kept, not run, so new filter parameters are produced each time the
        /// attribute is processed.
        /// </summary>
        public static PropertyMetadataDescriptor SetLookupPropertyFilters(this PropertyMetadataDescriptor propertyDescriptor,
            Func<EntityFilterParameters> filterParametersFunc)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            propertyDescriptor
              .AddAttribute(new LookupPropertyPrefilterAttribute(filterParametersFunc));
            return propertyDescriptor;
        }
    }
}
