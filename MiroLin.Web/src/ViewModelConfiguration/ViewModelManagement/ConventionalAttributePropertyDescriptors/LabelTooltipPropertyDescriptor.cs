/*
 * Extension method that attaches a LabelTooltipAttribute with the given text to a property
 * descriptor and returns the descriptor for chaining; a null text is accepted.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  public static class LabelTooltipPropertyDescriptor
  {
    public static PropertyMetadataDescriptor SetLabelTooltip(
      this PropertyMetadataDescriptor propertyDescriptor, string tooltipText)
    {
      if (propertyDescriptor == null)
        throw new ArgumentNullException(nameof(propertyDescriptor));
      propertyDescriptor.AddAttribute(
            new LabelTooltipAttribute(tooltipText));
      return propertyDescriptor;
    }
  }
}
