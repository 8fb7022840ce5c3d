/*
 * Attribute that marks a property for the "ListBox" template and supplies its select-list source.
 * The list entity is built lazily by the drop-down factory from the source type and is wired to
 * RepositoryHelper.GetAll when that type has an entity id type.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  public sealed class ListBoxAttribute : Attribute, IMetadataAttribute, IConventionalDataTypeAttribute
  {
    Type SourceEntityType { get; }

    public ListBoxAttribute( Type sourceEntityType )
    {
      if ( sourceEntityType == null )
        throw new ArgumentNullException( nameof( sourceEntityType ) );

      if ( !sourceEntityType.IsListEntityProperty() )
        throw new ArgumentException( "Not List entity property", nameof( sourceEntityType ) );

      SourceEntityType = sourceEntityType;
    }

    ISelectListEntity _listEntity;
    public ISelectListEntity ListEntity
    {
      get
      {
        // Cached once built; the setter can replace the cached instance.
        if ( _listEntity != null ) return _listEntity;
        _listEntity = DropDownListEntityFactory.CreateDropDownListEntity( SourceEntityType );

        // A null factory result is not cached, so the factory is tried again on the next read.
        if (_listEntity == null) return _listEntity;

        Type dummy;
        if (SourceEntityType.TryGetEntityIdType( out dummy ))
          _listEntity.SetEntityListAccessor( RepositoryHelper.GetAll );
        return _listEntity;
      }
      set { _listEntity = value; }
    }

    public void Process(ModelMetadata metadata)
    {
      if (metadata == null)
        throw new ArgumentNullException(nameof(metadata));
      metadata.TemplateHint = TemplateHint;
      // Reading ListEntity here builds it at processing time; the list entity itself, not this
      // attribute, is stored under "ListBox".
      metadata.AdditionalValues.Add(metadata.TemplateHint, ListEntity);
    }

    public string TemplateHint
    {
      get { return "ListBox"; }
    }
  }
}
