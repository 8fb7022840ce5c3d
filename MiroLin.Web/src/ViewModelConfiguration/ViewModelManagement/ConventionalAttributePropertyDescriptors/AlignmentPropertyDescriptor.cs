/*
 * Extension that attaches an AlignmentAttribute to a property descriptor and returns the same
 * descriptor for chaining; the attribute's Process writes both alignments into the metadata's
 * AdditionalValues under labelAlign and dataAlign.
 */
using System;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class AlignmentPropertyDescriptor
    {
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        public static PropertyMetadataDescriptor SetAlignment
            (this PropertyMetadataDescriptor propertyDescriptor, HorizontalAlignment labelAlign,
            HorizontalAlignment? dataAlign = null)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            // When no data alignment is given, the data follows the label: SetAlignment(Right)
            // stores Right for both.
            var realDataAlign = dataAlign ?? labelAlign;
            propertyDescriptor.AddAttribute(new AlignmentAttribute(labelAlign, realDataAlign));
            return propertyDescriptor;
        }
    }
}
