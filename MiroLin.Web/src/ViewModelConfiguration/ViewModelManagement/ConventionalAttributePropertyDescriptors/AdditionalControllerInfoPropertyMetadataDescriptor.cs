/*
 * Extension methods that attach, or later adjust, an AdditionalControllerInfoAttribute on a
 * property descriptor, and each returns the same descriptor for chaining. The first overload wraps
 * an object supplied by the caller. The second finds an attribute that is already attached and
 * edits the object it wraps, so it only has an effect when called after the first.
 */
using System;
using System.Linq;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class AdditionalControllerInfoPropertyMetadataDescriptor
    {
        public static PropertyMetadataDescriptor SetAdditionalControllerInfo(this PropertyMetadataDescriptor propertyDescriptor, object additionalEntityInfo)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            propertyDescriptor.AddAttribute(new AdditionalControllerInfoAttribute(additionalEntityInfo));
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetAdditionalControllerInfo(this PropertyMetadataDescriptor propertyDescriptor, string title = null, bool isReadOnly = false)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // FirstOrDefault picks the earliest matching attribute; when none is attached yet, the
            // descriptor is returned unchanged.
            AdditionalControllerInfoAttribute att = propertyDescriptor.GetAttributesOfType<AdditionalControllerInfoAttribute>().FirstOrDefault();
            if (att == null)
            {
                return propertyDescriptor;
            }

            // The wrapped object must be a BaseAdditionalControllerInfo. Any other non-null type
            // makes this cast throw InvalidCastException, and a null wrapped value makes the
            // assignments below throw NullReferenceException.
            var controllerInfo = (BaseAdditionalControllerInfo)att.AdditionalControllerInfo;

            // A blank or whitespace title keeps the existing Title, but IsReadOnly is always
            // overwritten, so calling with the defaults resets it to false.
            if (!string.IsNullOrWhiteSpace(title))
            {
                controllerInfo.Title = title;
            }

            controllerInfo.IsReadOnly = isReadOnly;
            return propertyDescriptor;
        }
    }
}
