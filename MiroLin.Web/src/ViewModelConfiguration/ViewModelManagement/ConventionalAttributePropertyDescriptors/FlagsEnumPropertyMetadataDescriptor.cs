/*
 * Fluent extension that marks a property as a flags enum by setting the FlagsEnum custom data type
 * and attaching the options attribute.
 */
using System;

using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class FlagsEnumPropertyMetadataDescriptor
    {
        /// <summary>
        /// hideNoneValue defaults to true here, unlike the attribute constructor's default of
        /// false, so callers who rely on defaults hide the none value.
        /// </summary>
        public static PropertyMetadataDescriptor SetFlagsEnum(this PropertyMetadataDescriptor propertyDescriptor,
                                            bool isFlagsEnum = true, bool isToShowPropertyCaption = true, 
                                            byte noneValue = 0, bool isRequired = true,
                                            bool hideNoneValue = true)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            // Returns before making any change, so passing false does not undo an earlier call.
            if (!isFlagsEnum)
                return propertyDescriptor;

            propertyDescriptor.SetCustomDataType("FlagsEnum", CustomType.None);

            // The options attribute replaces one stored by an earlier call, so the last call wins.
            propertyDescriptor.AddOrReplaceAttribute(new FlagsEnumAttribute(isToShowPropertyCaption,
                    noneValue, isRequired, hideNoneValue));

            return propertyDescriptor;
        }
    }
}
