/*
 * Two lookup attributes that set a lookup template hint on model metadata for a source entity
 * type. Only the single-select one also puts itself into the metadata under its hint, where the
 * template can read it.
 */
using System;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  public sealed class SingleSelectLookupAttribute : Attribute, IMetadataAttribute, IConventionalDataTypeAttribute
  {
    public const string KEY_NAME = "SingleSelectLookup";
    public Type SourceEntityType { get; set; }

    /// <summary>
    /// The internal constructor leaves SourceEntityType null until the public setter assigns it.
    /// </summary>
    internal SingleSelectLookupAttribute()
    {}

    public SingleSelectLookupAttribute( Type sourceEntityType )
    {
      SourceEntityType = sourceEntityType ?? throw new ArgumentNullException( nameof(sourceEntityType) );
    }

    public void Process(ModelMetadata metadata)
    {
      if (metadata == null)
        throw new ArgumentNullException("metadata");
      metadata.TemplateHint = TemplateHint;
      // Stores this attribute rather than a list, so the template reads SourceEntityType from it.
      metadata.AdditionalValues.Add(metadata.TemplateHint, this);
    }

    public string TemplateHint
    {
      get { return KEY_NAME; }
    }
  }

  public sealed class MultiSelectLookupAttribute : Attribute, IMetadataAttribute, IConventionalDataTypeAttribute
  {
    public Type SourceEntityType { get; set; }

    public MultiSelectLookupAttribute(Type sourceEntityType)
    {
      SourceEntityType = sourceEntityType ?? throw new ArgumentNullException(nameof(sourceEntityType));
    }

    public void Process(ModelMetadata metadata)
    {
      if (metadata == null)
        throw new ArgumentNullException(nameof(metadata));
      // Only the template hint is set; no additional value is stored for the multi-select lookup.
      metadata.TemplateHint = TemplateHint;
    }

    public string TemplateHint
    {
      get { return "MultiSelectLookup"; }
    }
  }
}
