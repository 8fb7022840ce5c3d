using System;
using System.Linq;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  /// <summary>
  /// Fluent extensions for label and data HTML attributes when a property is shown inside a table.
  /// </summary>
  public static class HtmlAttributesForTableDataPropertyDescriptor
  {
    /// <summary>
    /// Set html attrubutes for edit and read only modes
    /// when the property is included to table as content line entity.
    /// </summary>
    /// <param name="htmlAttributesForTableLabel">Html attributes for label of the property</param>
    /// <param name="htmlAttributesForTableData">Html attributes for data of the property</param>
    public static PropertyMetadataDescriptor SetHtmlAttributesForTableForBothModes(
      this PropertyMetadataDescriptor propertyDescriptor,
      Object htmlAttributesForTableLabel, Object htmlAttributesForTableData
      )
    {
      if (propertyDescriptor == null)
        throw new ArgumentNullException(nameof(propertyDescriptor));

      // The same objects serve both edit and read-only mode.
      propertyDescriptor.AddAttribute(new HtmlAttributesForTableContentAttribute(
        htmlAttributesForTableLabel, htmlAttributesForTableData,
        htmlAttributesForTableLabel, htmlAttributesForTableData));

      return propertyDescriptor;
    }

    /// <summary>
    /// Set html attrubutes for edit mode of the property
    /// when the property is included to table as content line entity.
    /// </summary>
    /// <param name="htmlAttributesForTableLabel">Html attributes for label of the property</param>
    /// <param name="htmlAttributesForTableData">Html attributes for data of the property</param>
    public static PropertyMetadataDescriptor SetHtmlAttributesForTableForEditMode(
       this PropertyMetadataDescriptor propertyDescriptor,
       Object htmlAttributesForTableLabel, Object htmlAttributesForTableData
      )
    {
      if (propertyDescriptor == null)
        throw new ArgumentNullException(nameof(propertyDescriptor));

      // SingleOrDefault throws if more than one attribute exists, so the edit and read-only
      // setters rely on at most one being added.
      var attr = propertyDescriptor.GetAttributesOfType<HtmlAttributesForTableContentAttribute>().SingleOrDefault(); ;
      // With no attribute yet, read-only values start null; otherwise only edit values change and
      // read-only ones are kept.
      if (attr == null)
        propertyDescriptor.AddAttribute(new HtmlAttributesForTableContentAttribute(
          htmlAttributesForTableLabel, htmlAttributesForTableData, null, null));
      else
      {
        // Changes apply in place, so they only take effect if Process runs afterwards.
        attr.LabelHtmlAttributes = htmlAttributesForTableLabel;
        attr.DataHtmlAttributes = htmlAttributesForTableData;
      }
      return propertyDescriptor;
    }

    /// <summary>
    /// Set html attrubutes for read only mode of the property
    /// when the property is included to table as content line entity.
    /// </summary>
    /// <param name="htmlAttributesForTableLabel">Html attributes for label of the property</param>
    /// <param name="htmlAttributesForTableData">Html attributes for data of the property</param>
    public static PropertyMetadataDescriptor SetHtmlAttributesForTableForReadOnlyMode(
       this PropertyMetadataDescriptor propertyDescriptor,
       Object htmlAttributesForTableLabel, Object htmlAttributesForTableData
      )
    {
      if (propertyDescriptor == null)
        throw new ArgumentNullException(nameof(propertyDescriptor));

      var attr = propertyDescriptor.GetAttributesOfType<HtmlAttributesForTableContentAttribute>().SingleOrDefault(); ;
      // Mirrors the edit-mode setter: only read-only values are touched and edit values are kept.
      if (attr == null)
        propertyDescriptor.AddAttribute(new HtmlAttributesForTableContentAttribute(
          null, null, htmlAttributesForTableLabel, htmlAttributesForTableData));
      else
      {
        attr.LabelHtmlAttributesForReadOnlyMode = htmlAttributesForTableLabel;
        attr.DataHtmlAttributesForReadOnlyMode = htmlAttributesForTableData;
      }
      return propertyDescriptor;
    }
  }
}
