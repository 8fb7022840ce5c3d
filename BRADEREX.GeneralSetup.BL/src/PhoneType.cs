/*
 * Declares the phone type list entity, keyed by a 16-bit id and described by a code and a
 * description. Alongside it are its full-text field container, its CRUD rights with their
 * repository right definition, an NHibernate mapping, a validator and an entity configuration. The
 * mapping stores rows in the PHNTP table behind a read-write cache, and the configuration marks
 * the entity as excluded from batch update.
 */
using System;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("PhoneType", typeof(SR))]
	[ClassId("2E37F823-F8B3-4BFD-95F8-08B52122CA89")]
	[EntityCategory(typeof(TypeCategoryStp), order: 13)]

	public class PhoneType : EntityVersioned<Int16>, IListEntity
	{
		public virtual String Code { get; set; }
		public virtual String Description { get; set; }
	}

	#region PhoneType FullText

	public class PhoneTypeFTFields : FullTextFieldsContainer<PhoneType>
	{
	}
	#endregion

	[ClassId("5B43229A-AEC7-429F-9B87-DBBDC3A9CB49")]
	public class PhoneTypeRights : CrudRights<PhoneType>
	{
		/// <summary>
		/// The rights node is named by the localized PhoneType resource string.
		/// </summary>
		public override string NodeName => SR.PhoneType;
	}

	public class PhoneTypeRightDef : RepositoryFunctionalRightDef<PhoneType, Int16, IRepositoryExtended<PhoneType, Int16>, PhoneTypeRights>
	{
	}

	
	public class PhoneTypeNhibMap : ClassMapping<PhoneType>
	{
		public PhoneTypeNhibMap()
		{
			this.TableName("PHNTP");
			Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
		}
	}

	public class PhoneTypeValidator : ValidationDefEx<PhoneType>
	{
		public PhoneTypeValidator()
		{
			// Code must be present, non-empty and unique across all phone types, and Description
			// must be present and non-empty.
			Define(x => x.Code).NotNullableAndNotEmpty();
			DefineUniqueIndex(x => x.Code);
			Define(x => x.Description).NotNullableAndNotEmpty();
		}
	}

	public class PhoneTypeConfiguration : EntityConfiguration<PhoneType>
	{
		protected override void Initialize()
		{
			// Exclude "PhoneType" from batch update because in current case of use neither Delete, nor Insert, nor Update operations 
			// are available. So let's exclude sys_version columns from timestamps bce we won't use them for concurrency checks
			this.AddCustomAttribute(new ExcludeFromBatchUpdateAttribute());
		}
	}
}
