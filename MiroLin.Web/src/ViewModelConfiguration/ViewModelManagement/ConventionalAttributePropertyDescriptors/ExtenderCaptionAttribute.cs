using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  /// <summary>
  /// Define the caption of an extender.
  /// </summary>
  public sealed class ExtenderCaptionAttribute : Attribute, IMetadataAttribute
  {
    public const string KEY = "ExtenderCaption";

    /// <summary>
    /// The caption.
    /// </summary>
    public string Caption { get; set; }

    /// <summary>
    /// Do not use this empty constructor.
    /// </summary>
    private ExtenderCaptionAttribute()
    {
      
    }

    /// <summary>
    /// Use this constructor to apply ExtenderCaptionAttribute to a scplit panel.
    /// </summary>
    /// <param name="caption">The caption or prefix string for a caption.</param>
    public ExtenderCaptionAttribute( string caption )
    {
      Caption = caption;
    }

    /// <summary>
    /// Inject the attribute content to the property meta data.
    /// </summary>
    /// <param name="metadata">Property meta data.</param>
    public void Process( ModelMetadata metadata )
    {
      if ( metadata == null )
        throw new ArgumentNullException( nameof( metadata ) );
      // A null caption is still stored; the key is added once and a second Add throws.
      metadata.AdditionalValues.Add( KEY, Caption );
    }
  }
}
