using System;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  /// <summary>
  /// Fluent extensions that place a property in a group.
  /// </summary>
  public static class GroupPropertyDescriptor
  {
    /// <summary>
    /// Set property as member of the group
    /// </summary>
    public static PropertyMetadataDescriptor SetGroup( this PropertyMetadataDescriptor propertyDescriptor,
      PropertyGroup propertyGroup )
    {
      if ( propertyDescriptor == null )
        throw new ArgumentNullException( nameof( propertyDescriptor ) );
      propertyDescriptor.AddAttribute( new GroupAttribute( propertyGroup ) );
      return propertyDescriptor;
    }

    /// <summary>
    /// Set property as member of the group for override the metadata
    /// </summary>
    public static PropertyMetadataDescriptor SetGroup( this PropertyMetadataDescriptor propertyDescriptor,
      PropertyGroup propertyGroup, bool doReplace )
    {
      if ( propertyDescriptor == null )
        throw new ArgumentNullException( nameof( propertyDescriptor ) );
      propertyDescriptor.AddAttribute( new GroupAttribute( propertyGroup ), doReplace );
      return propertyDescriptor;
    }

  }

}
