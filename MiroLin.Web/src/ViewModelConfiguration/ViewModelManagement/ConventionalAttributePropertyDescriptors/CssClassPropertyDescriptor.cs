/*
 * Extension that keeps one CssClassAttribute per descriptor: the first call creates it and later
 * calls append to it, so all classes end up in a single joined "cssClass" value.
 */
using System;
using System.Linq;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class CssClassPropertyDescriptor
    {
        public static PropertyMetadataDescriptor AddCssClasses(this PropertyMetadataDescriptor propertyDescriptor, string classes)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            // Null, empty or whitespace input is ignored, so no blank entry reaches the joined
            // string.
            if (string.IsNullOrWhiteSpace(classes)) return propertyDescriptor;
            // Appending to the existing attribute, rather than adding a second one, avoids a
            // duplicate "cssClass" key when the attributes are processed.
            if (propertyDescriptor.GetAttributesOfType<CssClassAttribute>().Any())
            {
                propertyDescriptor.GetAttributesOfType<CssClassAttribute>().First().AddClasses(classes);
            }
            else
            {
                propertyDescriptor.AddAttribute(new CssClassAttribute(classes));
            }
            return propertyDescriptor;
        }
    }
}
