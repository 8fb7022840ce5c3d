using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  /// <summary>
  /// Fluent extensions that configure a property as a drop-down list.
  /// </summary>
  public static class DropDownListEntityPropertyDescriptor
  {
    /// <summary>
    /// Set this property type as DropDownListEntity, this means that string property type
    /// will include set of entities that defined in parameter
    /// </summary>
    /// <param name="propertyDescriptor">propertyDescriptor instance</param>
    public static PropertyMetadataDescriptor SetDropDownListEntity( this PropertyMetadataDescriptor propertyDescriptor )
    {
      if ( propertyDescriptor == null )
        throw new ArgumentNullException( nameof( propertyDescriptor ) );

      var propertyType = propertyDescriptor.PropertyType;
      // This overload takes the list from the property's own type, so only enum properties are
      // allowed; anything else throws.
      if ( propertyType.IsEnum )
      {
        propertyDescriptor.AddAttribute( new DropDownListEntityAttribute( propertyType ) );
      }
      else
        throw new ArgumentException( "DropDownList property type should be Enum!" );
      return propertyDescriptor;
    }

    /// <summary>
    /// Set this property type as DropDownListEntity, this means that string property type 
    //  will include set of entities that defined in parameter(should convention TEntity1, TEntity1Filter)
    /// </summary>
    /// <param name="propertyDescriptor">propertyDescriptor instance</param>
    /// <param name="sourceEntityType">Data type TEntity of DropDownList.</param>
    /// <param name="isPropertyTypeDropDownListEntity">If equals null,System.Type wouldn't be changed to DropDownListEntity.</param>
    /// DropDownListEntity == Null/DropDownListEntity
    /// <param name="replaceExisting">true: replace exisisting isPropertyTypeDropDownListEntity = true</param>
    /// <param name="getCustomListEntity">Specify the method for filling of DropDownListEntity by custom manner, ' + 
    ///  'For instance, add additional rows in regular list or replace regular list by own instance.</param>
    /// <param name="ddlDataSourceAttributeName">The name of attribute that defines the property name of custom datasource defining the filter for getCustomDropDownListDataSource'.</param>
    /// <param name="getCustomDropDownListDataSource">This function returns parameter that is passed to custom datasource method to obtain proper values for this property editor'</param>
    /// <param name="excludeItems">Collection of items to exclude from dropdown list</param>
    /// <param name="isToUseEnumUnderlyingType">Use the Enum underlaying type instead of string value in case when dropDownListEntity is Enum</param>
    public static PropertyMetadataDescriptor SetDropDownListEntity( this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType, bool isPropertyTypeDropDownListEntity = true,
        Func<HtmlHelper, string, IList<SelectListItem>> getCustomListEntity = null, // Specify the method for filling of DropDownListEntity by custom manner,
        // For instance, add additional rows in regular list or replace regular list by own instance.
        string ddlDataSourceAttributeName = null,
        // The name of attribute that defines the property name of custom datasource defining the filter for getCustomDropDownListDataSource
        Func<HtmlHelper, string> getCustomDropDownListDataSource = null,
        // This function returns parameter that is passed to custom datasource method to obtain proper values for this property editor
        bool replaceExisting = false,// Enable to replace the exisitng DropDownListEntityAttribute
        IEnumerable<object> excludeItems = null, // Collection of items to exclude from dropdown list
        bool isToUseEnumUnderlyingType = false  // Use the Enum underlaying type instead of string value in case when
        //dropDownListEntity is Enum
      )
    {
      if ( propertyDescriptor == null )
        throw new ArgumentNullException( nameof( propertyDescriptor ) );
      if ( sourceEntityType == null )
        throw new ArgumentNullException( nameof( sourceEntityType ) );

      if ( isPropertyTypeDropDownListEntity )
      {
        // Any UIHintAttribute already present makes this a no-op, even when replaceExisting is
        // true.
        var foundExistintDropDownListEntityAttribute = propertyDescriptor
          .GetAttributesOfType<UIHintAttribute>().FirstOrDefault();
        if ( foundExistintDropDownListEntityAttribute != null )
        {
          return propertyDescriptor; // Alreadey DropDownListEntity not need to set new value
        }

        // Data type and custom type attributes would compete with the drop-down template hint, so
        // they are removed first.
        propertyDescriptor.RemoveExistingAttribute<DataTypeAttribute>();
        propertyDescriptor.RemoveExistingAttribute<CustomTypeAttribute>();

        // Without replaceExisting an earlier DropDownListEntityAttribute stays alongside the new
        // one, and both would add the same metadata key.
        if ( replaceExisting )
          propertyDescriptor.RemoveExistingAttribute<DropDownListEntityAttribute>();

        propertyDescriptor.AddAttribute( new DropDownListEntityAttribute( sourceEntityType, getCustomListEntity,
          ddlDataSourceAttributeName, getCustomDropDownListDataSource, excludeItems, isToUseEnumUnderlyingType ) );
      }
      else if ( sourceEntityType.IsEnum )
      {
        propertyDescriptor.RemoveExistingAttribute<DropDownListEntityAttribute>();
      }

      return propertyDescriptor;
    }
  }
}
