/*
 * Extension methods that attach a single- or multi-select list box attribute for a source entity
 * type to a property descriptor, returning it for chaining.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  public static class ListBoxEntityPropertyDescriptor
  {
    public static PropertyMetadataDescriptor SetListBox(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType)
    {
      if (propertyDescriptor == null)
        throw new ArgumentNullException(nameof(propertyDescriptor));
      // The type checks run in the attribute constructors, so a null or unsuitable type throws
      // there before anything is added.
      propertyDescriptor.AddAttribute(
            new ListBoxAttribute(sourceEntityType));
      return propertyDescriptor;
    }

    public static PropertyMetadataDescriptor SetMultiSelectListBox(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType)
    {
      if (propertyDescriptor == null)
        throw new ArgumentNullException(nameof(propertyDescriptor));
      propertyDescriptor.AddAttribute(
            new MultiSelectListBoxAttribute(sourceEntityType));
      return propertyDescriptor;
    }
  }
}
