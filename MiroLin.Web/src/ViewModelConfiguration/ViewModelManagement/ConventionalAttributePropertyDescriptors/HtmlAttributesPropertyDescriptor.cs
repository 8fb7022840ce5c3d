using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  /// <summary>
  /// Fluent extension for extra HTML attributes on the rendered control.
  /// </summary>
  public static class HtmlAttributesPropertyDescriptor
  {
    /// <summary>
    /// Apply additional html attributes to the rendered property control.
    /// </summary>
    /// <param name="propertyDescriptor">Property target entity.</param>
    /// <param name="htmlAttributes">Html attributes object.</param>
    /// <param name="additionType">Fine tunning for replacing existing placedholders</param>
    /// <param name="doReplace">Do replace own attributes</param>
    public static PropertyMetadataDescriptor SetAdditionalHtmlAttributes(this PropertyMetadataDescriptor propertyDescriptor,
      object htmlAttributes, AdditionType additionType = AdditionType.AddToExisting, bool doReplace = true)
    {
      if (propertyDescriptor == null)
        throw new ArgumentNullException(nameof(propertyDescriptor));

      // Null attributes are ignored rather than clearing earlier ones.
      if (htmlAttributes != null)
        propertyDescriptor.AddAttribute(new HtmlAttributesAttribute(htmlAttributes, additionType), doReplace);

      return propertyDescriptor;
    }
  }
}
