/*
 * Defines the versioned address-type list entity, with a code, a description and a flag that
 * allows several addresses of one type per organization, along with its infrastructure. That
 * infrastructure includes a full-text container, CRUD rights named after the localized AddressType
 * string and a repository right definition. It also holds an NHibernate mapping to table ADDRTP
 * with a read-write cache, a validator and an entity configuration. Each piece is a separate class
 * tied to AddressType through its generic argument.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Modularity;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using System;
using System.Linq.Expressions;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Security;
using BRADEREX.GeneralSetup.BL.Modularity;

namespace BRADEREX.GeneralSetup.BL
{
	#region AddressType
	/// <summary>
	/// Тип адреса
	/// </summary>
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("AddressType", typeof(SR))]
	[ClassId("B05B3064-084C-472F-AD36-8BFE08C0C575")]
    [EntityCategory(typeof(TypeCategoryStp), EntityUsage.AllPossible)]
	public class AddressType : EntityVersioned<short>, IListEntity
	{
		/// <summary>
		/// Код
		/// </summary>
		public virtual String Code { get; set; }

		/// <summary>
		/// Описание
		/// </summary>
		public virtual String Description { get; set; }
	 
		/// <summary>
		/// Может быть несколько в одной комбинации адрес+организация
		/// </summary>
		public virtual Boolean CanBeMultiple { get; set; }
	
	}

    /// <summary>
    /// Declares no fields of its own; anything it exposes comes from the generic base.
    /// </summary>
    public class AddressTypeFTFields : FullTextFieldsContainer<AddressType>
    {

    }

	[ClassId("E360A300-F7B3-4A12-95FE-D336748D5EBF")]
	public class AddressTypeRights : CrudRights<AddressType>
	{

		#region Overrides of RightsBase
		/// <summary>
		/// NodeName
		/// </summary>
		public override String NodeName
		{
			// The rights node is labelled with the localized entity name, so it follows the
			// resource culture.
			get { return SR.AddressType; }
		}
		#endregion
	}

    public class AddressTypeRightDef : RepositoryFunctionalRightDef<AddressType, short, IRepositoryExtended<AddressType, short>, AddressTypeRights>
    {

    }
	#endregion

	#region AddressTypeNhibMap
	public class AddressTypeNhibMap : ClassMapping<AddressType>
	{

		public AddressTypeNhibMap()
		{			
			this.TableName("ADDRTP");
			// ReadWrite cache usage keeps cached address types consistent with updates made
			// through NHibernate, which suits a small list that changes rarely.
			Cache(c =>
			{
				c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
			});
		}
	}
	#endregion

	#region AddressTypeValidator
	public class AddressTypeValidator : ValidationDefEx<AddressType>
	{
		#region CTOR

		public AddressTypeValidator()
		{
			Define(x => x.Code).NotNullableAndNotEmpty();
			// Code must be unique as well as non-empty, so two address types cannot share a code.
			DefineUniqueIndex(x => x.Code);
			Define(x => x.Description).NotNullableAndNotEmpty();
		}
		#endregion //CTOR	
	}
	#endregion //AddressTypeValidator

	#region AddressTypeConfiguration
	public class AddressTypeConfiguration : EntityConfiguration<AddressType>
	{
		#region Overrides of EntityConfiguration<AddressType>

		/// <summary>
		/// Initialize
		/// </summary>
		protected override void Initialize()
		{
			// Code is left out of batch updates, so a mass edit cannot overwrite the key that the
			// validator keeps unique.
			Define(c => c.Code).SetExcludeFromBatchUpdate();
		}
		#endregion //Overrides of EntityConfiguration<AddressType>
	}
	#endregion
}
