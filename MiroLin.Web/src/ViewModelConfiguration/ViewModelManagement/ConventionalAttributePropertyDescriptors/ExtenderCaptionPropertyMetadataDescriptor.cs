using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  /// <summary>
  /// Fluent extension that attaches an extender caption to a property.
  /// </summary>
  public static class ExtenderCaptionPropertyMetadataDescriptor
  {
    /// <summary>
    /// Set the caption of the extender.
    /// </summary>
    /// <param name="propertyDescriptor">The property.</param>
    /// <param name="caption">The value of caption.</param>
    public static PropertyMetadataDescriptor SetExtensionCaption(
      this PropertyMetadataDescriptor propertyDescriptor, string caption )
    {
      if ( propertyDescriptor == null )
        throw new ArgumentNullException( nameof( propertyDescriptor ) );
      // The caption is passed as given, including null or empty.
      propertyDescriptor.AddAttribute(
          new ExtenderCaptionAttribute( caption ));
      return propertyDescriptor;
    }
  }
}
