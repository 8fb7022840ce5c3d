/*
 * Attribute that records a property's membership in a PropertyGroup by putting the group into the
 * model metadata.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  public sealed class GroupAttribute : Attribute, IMetadataAttribute
  {
    public PropertyGroup PropertyGroup { get; set; }

    public GroupAttribute( PropertyGroup propertyGroup )
    {
      PropertyGroup = propertyGroup;
    }

    public void Process( ModelMetadata metadata )
    {
      if ( metadata == null )
        throw new ArgumentNullException( nameof( metadata ) );
      // Keyed by the group's GroupingId rather than a fixed name, so two groups with the same id
      // on one property make Add throw.
      metadata.AdditionalValues.Add( PropertyGroup.GroupingId, PropertyGroup );
    }
  }

}
