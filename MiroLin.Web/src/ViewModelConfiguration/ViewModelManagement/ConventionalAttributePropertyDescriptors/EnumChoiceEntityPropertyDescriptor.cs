/*
 * Fluent extension that makes a property render as an enum choice. It sets the EnumChoice custom
 * data type and attaches an EnumChoiceAttribute with the display options, returning the same
 * descriptor for chaining.
 */
using System;
using System.Collections.Generic;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class EnumChoiceEntityPropertyDescriptor
    {
        /// <summary>
        ///SetEnumChoice(
        ///   this PropertyMetadataDescriptor propertyDescriptor,
        ///   bool isInline = false,
        ///   bool isToShowLabel=false,
        ///   IEnumerable of "Item1Label"+"Item2 Label comma delimeter"
        ///     
        ///
        /// </summary>
        public static PropertyMetadataDescriptor SetEnumChoice(
            this PropertyMetadataDescriptor propertyDescriptor, bool isInline = false, bool isToShowLabel = false, IEnumerable<object> exclude = null)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            // The two calls can be chained because SetCustomDataType returns the descriptor, and
            // the descriptor returned by AddAttribute is what the caller gets back.
            return propertyDescriptor
                .SetCustomDataType("EnumChoice", CustomType.None)
                .AddAttribute(new EnumChoiceAttribute(isInline, isToShowLabel, false, exclude));
        }
    }
}
