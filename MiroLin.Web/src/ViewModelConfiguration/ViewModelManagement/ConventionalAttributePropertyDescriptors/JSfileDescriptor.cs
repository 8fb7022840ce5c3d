/*
 * Fluent extension that attaches a JSfileAttribute for the given script name and card mode and
 * returns the descriptor; neither value is checked.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class JSfileDescriptor
    {
        public static PropertyMetadataDescriptor SetJSfileStd(
            this PropertyMetadataDescriptor propertyDescriptor, string jsFileName, CardMode mode)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            propertyDescriptor.AddAttribute(new JSfileAttribute(jsFileName, mode));
            return propertyDescriptor;
        }
    }
}
