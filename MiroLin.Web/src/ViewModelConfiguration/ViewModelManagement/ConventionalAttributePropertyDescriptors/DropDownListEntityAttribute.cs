using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  /// <summary>
  /// Marks a property for drop-down rendering; the attribute itself is stored in metadata under the
  /// DropDownList template hint so templates can read its settings.
  /// </summary>
  public sealed class DropDownListEntityAttribute : Attribute, IMetadataAttribute, IConventionalDataTypeAttribute
  {
    public const string KEY_NAME = "DropDownList";

    internal Type SourceEntityType { get; }
    internal Func<HtmlHelper, string, IList<SelectListItem>> GetCustomListEntity { get; }
    internal Func<HtmlHelper, string> GetCustomDropDownListDataSource { get; }
    internal string DdlDataSourceAttributeName { get; }

    bool IsToUseEnumUnderlayingType { get; set; }
    IEnumerable<object> ItemsToExclude { get; }

    internal void SetToUseEnumUnderlayingType(bool isToUseEnumUnderlayingType = true)
    {
      IsToUseEnumUnderlayingType = isToUseEnumUnderlayingType;
    }

    public DropDownListEntityAttribute(
     Type sourceEntityType,
     Func<HtmlHelper, string, IList<SelectListItem>> getCustomListEntity = null,
     // Specify the method for filling of DropDownListEntity by custom manner,
     // For instance, add additional rows in regular list or replace regular list by own instance.
     string ddlDataSourceAttributeName = null,
     // The name of attribute that defines the property name of custom datasource defining the filter for getCustomDropDownListDataSource
     Func<HtmlHelper, string> getCustomDropDownListDataSource = null,
     // This function returns parameter that is passed to custom datasource method to obtain proper values for this property editor

     //Enable alternative selection(to exclude)
     IEnumerable<object> excludeItems = null,
     bool isToUseEnumUnderlyingType = false )
    {
      if ( sourceEntityType == null )
        throw new ArgumentNullException( nameof( sourceEntityType ) );
      // Only types accepted by IsListEntityProperty can feed a drop-down list.
      if ( !sourceEntityType.IsListEntityProperty() )
        throw new ArgumentException( @"Not list entity property.", nameof( sourceEntityType ) );

      // A data-source function is useless without the attribute name that tells it which property
      // holds the filter, so both must come together.
      if ( getCustomDropDownListDataSource != null && string.IsNullOrWhiteSpace( ddlDataSourceAttributeName ) )
        throw new ArgumentNullException(nameof( ddlDataSourceAttributeName ),
          "ddlDataSourceAttributeName should be set if getCustomDropDownListDataSource parameter is defined" );

      SourceEntityType = sourceEntityType;
      GetCustomListEntity = getCustomListEntity;
      DdlDataSourceAttributeName = ddlDataSourceAttributeName;
      GetCustomDropDownListDataSource = getCustomDropDownListDataSource;
      ItemsToExclude = excludeItems;

      IsToUseEnumUnderlayingType = isToUseEnumUnderlyingType;
    }

    ISelectListEntity _listEntity;
    ISelectListEntity ListEntity
    {
      get
      {
        // The cached list is reused only for non-enum types; enum lists are rebuilt on every
        // access.
        if ( _listEntity != null && !SourceEntityType.IsEnum )
          return _listEntity;

        _listEntity = DropDownListEntityFactory.CreateDropDownListEntity( SourceEntityType );
        if ( SourceEntityType.IsEnum )
        {
          // Enum values come from the enum itself, numeric or named depending on
          // IsToUseEnumUnderlayingType.
          _listEntity.SetEntityListAccessor( GetEnumList );
          return _listEntity;
        }

        Type dummy;
        // The factory may return null; repository loading is wired only when an entity id type can
        // be found.
        if ( _listEntity != null && SourceEntityType.TryGetEntityIdType( out dummy ) )
          _listEntity.SetEntityListAccessor( RepositoryHelper.GetAll );
        return _listEntity;
      }
    }

    /// <summary>
    /// If ItemsToExclude are set the returns filtered list,
    /// otherwise the all items of ListEntity.SelectList will be return
    /// </summary>
    public IList<SelectListItem> GetFilteredSelectList()
    {
      var selectList = ListEntity?.SelectList;
      // When no exclusions are set the unfiltered list is returned, possibly null.
      if ( ItemsToExclude?.Any() != true )
        return selectList;
      // Exclusions are compared against SelectListItem.Value, so they must match the rendered
      // string values, for example "3" rather than 3.
      return selectList?.Where( x => ItemsToExclude.NotContains( x.Value ) ).ToList();
    }

    private IEnumerable GetEnumList( Type entityType, Type idType )
    {
      return IsToUseEnumUnderlayingType
        ? PropertyHelper.GetEnumListWithUnderlayingType( entityType )
        : PropertyHelper.GetEnumList( entityType );
    }

    /// <summary>
    /// Returns the type posted back for the selection: the enum's underlying type, for example int,
    /// when that mode is on, otherwise string.
    /// </summary>
    public Type GetDDLValueType()
    {           // In case of Enum with underlaying types, the value type sholud follow this this Underlaying type
      return IsToUseEnumUnderlayingType
        ? Enum.GetUnderlyingType( SourceEntityType )
        : typeof(string); // by default string is assumed
    }

    public void Process( ModelMetadata metadata )
    {
      if ( metadata == null )
        throw new ArgumentNullException( nameof( metadata ) );
      metadata.TemplateHint = TemplateHint;
      // Add throws if the key exists, so only one drop-down attribute may be processed per
      // metadata.
      metadata.AdditionalValues.Add( metadata.TemplateHint, this );
    }

    public string TemplateHint
    {
      get { return KEY_NAME; }
    }
  }
}
