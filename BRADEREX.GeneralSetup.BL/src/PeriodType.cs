/*
 * Declares the period type list entity, keyed by a 16-bit id and described by a code and a
 * description. Alongside it are its full-text field container, its CRUD rights with their
 * repository right definition, a validator, an NHibernate mapping and an entity configuration. The
 * mapping stores rows in the PERIODTP table behind a read-write cache, and the configuration marks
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
	[DisplayEntityName("PeriodType", typeof(SR))]
	[ClassId("1119C3CC-B270-4D4E-B6E4-FA8971811948")]
	[EntityCategory(typeof(TypeCategoryStp), order: 20)]

	public class PeriodType : EntityVersioned<Int16>, IListEntity
	{
		public virtual String Code { get; set; }
		public virtual String Description { get; set; }
	}

	#region PeriodType FullText

	public class PeriodTypeFTFields : FullTextFieldsContainer<PeriodType>
	{
	}
	#endregion

	[ClassId("EB3BF7F8-E746-4F09-BE05-13D7516B0A67")]
	public class PeriodTypeRights : CrudRights<PeriodType>
	{
		/// <summary>
		/// The rights node is named by the localized PeriodType resource string.
		/// </summary>
		public override string NodeName => SR.PeriodType;
	}

	public class PeriodTypeRightDef : RepositoryFunctionalRightDef<PeriodType, Int16, IRepositoryExtended<PeriodType, Int16>, PeriodTypeRights>
	{
	}

	public class PeriodTypeValidator : ValidationDefEx<PeriodType>
	{
		public PeriodTypeValidator()
		{
			// Code must be present, non-empty and unique across all period types, and Description
			// must be present and non-empty.
			Define(x => x.Code).NotNullableAndNotEmpty();
			DefineUniqueIndex(x => x.Code);
			Define(x => x.Description).NotNullableAndNotEmpty();
		}
	}

	
	public class PeriodTypeNhibMap : ClassMapping<PeriodType>
	{
		public PeriodTypeNhibMap()
		{
			this.TableName("PERIODTP");
			Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
		}
	}

	public class PeriodTypeConfiguration : EntityConfiguration<PeriodType>
	{
		protected override void Initialize()
		{
			// Exclude "PeriodType" from batch update because in current case of use neither Delete, nor Insert, nor Update operations 
			// are available. So let's exclude sys_version columns from timestamps bce we won't use them for concurrency checks
			this.AddCustomAttribute(new ExcludeFromBatchUpdateAttribute());
		}
	}
}
