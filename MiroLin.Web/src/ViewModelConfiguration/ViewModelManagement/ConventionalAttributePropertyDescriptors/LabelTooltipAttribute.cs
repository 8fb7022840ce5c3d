/*
 * Attribute that places a label tooltip text into model metadata under the "Tooltip" key.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  public sealed class LabelTooltipAttribute : Attribute, IMetadataAttribute
  {
    public const string TOOLTIP = "Tooltip";

    public string TooltipText { get; }

    private LabelTooltipAttribute() { }

    public LabelTooltipAttribute(string tooltipText)
    {
      TooltipText = tooltipText;
    }

    public void Process(ModelMetadata metadata)
    {
      if (metadata == null)
        throw new ArgumentNullException("metadata");
      // The text is stored even when null, and a second tooltip attribute on the same metadata
      // would make Add throw.
      metadata.AdditionalValues.Add(TOOLTIP, TooltipText);
    }
  }
}
