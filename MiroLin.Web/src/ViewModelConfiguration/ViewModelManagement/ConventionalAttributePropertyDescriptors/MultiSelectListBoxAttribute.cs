/*
 * Attribute that marks a property for the "MultiSelectListBox" template and supplies its
 * select-list source. The source type must be a generic multi-select type whose first type
 * argument is a list entity type. The list entity is built lazily by the multi-select factory and,
 * when that element type has an entity id type, is wired to RepositoryHelper.GetAll.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  public sealed class MultiSelectListBoxAttribute : Attribute, IMetadataAttribute, IConventionalDataTypeAttribute
  {
    Type SourceEntityType { get; }

    public MultiSelectListBoxAttribute( Type sourceEntityType )
    {
      if ( sourceEntityType == null )
        throw new ArgumentNullException( nameof( sourceEntityType ) );

      // The checks run in order: the generic check must precede GetGenericArguments()[0], which
      // would throw on a non-generic type.
      if ( !sourceEntityType.IsMultiSelectEntityProperty() )
        throw new ArgumentException( "Not table property", nameof( sourceEntityType ) );

      if (!sourceEntityType.IsGenericType)
        throw new ArgumentException( "Not generic type", nameof( sourceEntityType ) );
        // Should be system list or observable list

      if (!sourceEntityType.GetGenericArguments()[ 0 ].IsListEntityProperty())
        throw new ArgumentException( "Not list entity property set", nameof( sourceEntityType ) );
      SourceEntityType = sourceEntityType;
    }

    ISelectListEntity _listEntity;
    public ISelectListEntity ListEntity
    {
      get
      {
        if ( _listEntity != null ) return _listEntity;
        _listEntity = MultiSelectListEntityFactory.CreateMultiSelectListEntity(SourceEntityType);

        // A null factory result is not cached, so later reads retry the factory.
        if (_listEntity == null) return _listEntity;

        Type dummy;
        if (SourceEntityType.GetGenericArguments()[ 0 ].TryGetEntityIdType( out dummy ))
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
      // The list entity, built on first read, is stored under "MultiSelectListBox".
      metadata.AdditionalValues.Add(metadata.TemplateHint, ListEntity);
    }

    public string TemplateHint
    {
      get { return "MultiSelectListBox"; }
    }
  }
}
