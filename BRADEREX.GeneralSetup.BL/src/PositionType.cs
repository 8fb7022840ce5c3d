/*
 * Declares the position type list entity, keyed by a 16-bit id and described by a code, a
 * description and free-form notes. Alongside it are its full-text field container, its CRUD rights
 * with their repository right definition, an NHibernate mapping, a validator and an entity
 * configuration. The mapping stores rows in the PSTNTP table behind a read-write cache, and the
 * configuration marks the entity as excluded from batch update.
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
	[DisplayEntityName("PositionType", typeof(SR))]
	[ClassId("5175D82D-7929-4F73-A2C7-39217EAC2328")]
	[EntityCategory(typeof(TypeCategoryStp), order: 53)]

	public class PositionType : EntityVersioned<Int16>, IListEntity
	{
		public virtual String Code { get; set;}
		public virtual String Description { get; set;}
		public virtual String Notes { get; set; }
	}

	#region PositionType FullText

	public class PositionTypeFTFields : FullTextFieldsContainer<PositionType>
	{
	}
	#endregion

	[ClassId("2FA1BF57-D3D1-4E0D-B1C6-FE26F410F95D")]
	public class PositionTypeRights : CrudRights<PositionType>
	{
		/// <summary>
		/// The rights node is named by the localized PositionType resource string.
		/// </summary>
		public override string NodeName => SR.PositionType;
	}

	public class PositionTypeRightDef : RepositoryFunctionalRightDef<PositionType, Int16, IRepositoryExtended<PositionType, Int16>, PositionTypeRights>
	{
	}

	
	public class PositionTypeNhibMap : ClassMapping<PositionType>
	{
		public PositionTypeNhibMap()
		{
			this.TableName("PSTNTP");
			Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
		}
	}

	public class PositionTypeValidator : ValidationDefEx<PositionType>
	{
		public PositionTypeValidator()
		{
			// Code must be present, non-empty and unique across all position types, and
			// Description must be present and non-empty. Notes gets no rule, so it may be left
			// null or empty.
			Define(x => x.Code).NotNullableAndNotEmpty();
			DefineUniqueIndex(x => x.Code);
			Define(x => x.Description).NotNullableAndNotEmpty();
		}
	}

	public class PositionTypeConfiguration : EntityConfiguration<PositionType>
	{
		protected override void Initialize()
		{
			// Exclude "PositionType" from batch update because in current case of use neither Delete, nor Insert, nor Update operations 
			// are available. So let's exclude sys_version columns from timestamps bce we won't use them for concurrency checks
			this.AddCustomAttribute(new ExcludeFromBatchUpdateAttribute());
		}
	}
}
