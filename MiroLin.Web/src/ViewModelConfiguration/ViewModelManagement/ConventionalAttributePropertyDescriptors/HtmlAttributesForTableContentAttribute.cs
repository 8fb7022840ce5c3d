/*
 * Attribute that holds four optional HTML attribute objects for a property shown as table content:
 * label and data, each for edit mode and for read-only mode. Process copies each non-null object
 * into model metadata under its own key, so a setting that was not given leaves no key at all.
 */
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  /// <summary>
  /// Additional attribute to define HtmlAttributes for label and data of the entity
  /// when it is included to the table as content.
  /// </summary>
  public sealed class HtmlAttributesForTableContentAttribute : Attribute, IMetadataAttribute
  {
    public const string LABEL_KEY = "HtmlAttributesForTableLabel";
    public const string DATA_KEY = "HtmlAttributesForTableData";
    /// <summary>
    /// The read-only keys are the edit keys with a "_ReadOnlyMode" suffix, for example
    /// "HtmlAttributesForTableLabel_ReadOnlyMode".
    /// </summary>
    public const string LABEL_KEY_READ_ONLY_MODE = LABEL_KEY + "_ReadOnlyMode";
    public const string DATA_KEY_READ_ONLY_MODE = DATA_KEY + "_ReadOnlyMode";

    /// <summary>
    /// HtmlAttributes for the label of the entity
    /// </summary>
    public object LabelHtmlAttributes { get; set; }

    /// <summary>
    /// HtmlAttributes for data(display/editor template) of the entity
    /// </summary>
    public object DataHtmlAttributes { get; set; }
    public object LabelHtmlAttributesForReadOnlyMode { get; set; }
    public object DataHtmlAttributesForReadOnlyMode { get; set; }

    /// <summary>
    /// The private constructor keeps callers on the four-argument one, which requires at least one
    /// object.
    /// </summary>
    private HtmlAttributesForTableContentAttribute() { }

    public HtmlAttributesForTableContentAttribute(object labelHtmlAttributes, object dataHtmlAttributes, object labelHtmlAttributesForReadOnliMode, object dataHtmlAttributesForReadOnliMode)
    {
      // Throws only when all four are null; the exception names dataHtmlAttributes even when the
      // label objects were the ones omitted.
      if (dataHtmlAttributes == null && labelHtmlAttributes == null && dataHtmlAttributesForReadOnliMode == null && labelHtmlAttributesForReadOnliMode == null)
        throw new ArgumentNullException("dataHtmlAttributes");

      DataHtmlAttributes = dataHtmlAttributes;
      LabelHtmlAttributes = labelHtmlAttributes;

      DataHtmlAttributesForReadOnlyMode = dataHtmlAttributesForReadOnliMode;
      LabelHtmlAttributesForReadOnlyMode = labelHtmlAttributesForReadOnliMode;
    }

    public void Process(ModelMetadata metadata)
    {
      if (metadata == null)
        throw new ArgumentNullException("metadata");

      // Each key is written only for a non-null value; a second attribute filling the same slot on
      // one property would make Add throw.
      if (DataHtmlAttributes != null)
        metadata.AdditionalValues.Add(DATA_KEY, DataHtmlAttributes);
      if (LabelHtmlAttributes != null)
        metadata.AdditionalValues.Add(LABEL_KEY, LabelHtmlAttributes);

      if (DataHtmlAttributesForReadOnlyMode != null)
        metadata.AdditionalValues.Add(DATA_KEY_READ_ONLY_MODE, DataHtmlAttributesForReadOnlyMode);
      if (LabelHtmlAttributesForReadOnlyMode != null)
        metadata.AdditionalValues.Add(LABEL_KEY_READ_ONLY_MODE, LabelHtmlAttributesForReadOnlyMode);
    }
  }
}
