/*
 * Extension methods that mark a property descriptor's extender as mandatory, either with a fixed
 * flag or with a condition evaluated against an HtmlHelper and a dynamic value. Both overloads
 * return the same descriptor so calls can be chained.
 */
using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  public static class ExtenderMandatoryPropertyMetadataDescriptor
  {
    /// <summary>
    /// Set the extender mandatory.
    /// </summary>
    /// <param name="propertyDescriptor">The property.</param>
    public static PropertyMetadataDescriptor SetExtensionMandatory(
     this PropertyMetadataDescriptor propertyDescriptor, bool mandatory = true )
    {
      if ( propertyDescriptor == null )
        throw new ArgumentNullException( nameof( propertyDescriptor ) );
      // Unlike SetNotSave, false is not skipped here: an attribute carrying false is added.
      propertyDescriptor.AddAttribute( new ExtenderMandatoryAttribute( mandatory ) );
      return propertyDescriptor;
    }

    /// <summary>
    /// Set the extender mandatory.
    /// </summary>
    public static PropertyMetadataDescriptor SetExtensionMandatory( this PropertyMetadataDescriptor propertyDescriptor,
      Func<HtmlHelper, dynamic, bool> conditionFunc, ConditionalFunctionUsage conditionalFunctionUsage = ConditionalFunctionUsage.Or )
    {
      // The attribute is handed over as a factory, together with the condition function and the
      // usage, which defaults to Or.
      propertyDescriptor.AddConditionalAttribute<ExtenderMandatoryAttribute>(
        () => new ExtenderMandatoryAttribute( conditionFunc ), conditionFunc, conditionalFunctionUsage );
      return propertyDescriptor;
    }

  }
}
