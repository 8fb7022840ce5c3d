/*
 * Declares the versioned list entity of net address types with a short id, and wires up its
 * full-text container, CRUD rights, NHibernate mapping, validation and entity configuration.
 */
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
	[DisplayEntityName("NetAddressType", typeof(SR))]
	[EntityCategory(typeof(TypeCategoryStp), EntityUsage.AllPossible, false, 12)]
	[ClassId("08EFDE16-591F-4C9F-B32A-51AE0D725030")]
	public class NetAddressType : EntityVersioned<short>, IListEntity
	{
		public virtual string Code { get; set; }
		public virtual string Description { get; set; }
		public virtual string Mask { get; set; }
	}

	public class NetAddressTypeFTFields : FullTextFieldsContainer<NetAddressType>
	{
		public NetAddressTypeFTFields()
		{
		}
	}

	[ClassId("{91232F2A-9FBD-47AD-87C0-18EEAFD2DDD9}")]
	public class NetAddressTypeRights : CrudRights<NetAddressType>
	{
		/// <summary>
		/// The rights node is labelled with the localized NetAddressType resource string.
		/// </summary>
		public override string NodeName => SR.NetAddressType;
	}

	public class NetAddressTypeRightDef : RepositoryFunctionalRightDef<NetAddressType, short, IRepositoryExtended<NetAddressType, short>, NetAddressTypeRights>
	{
	}

	public class NetAddressTypeNhibMap : ClassMapping<NetAddressType>
	{
		public NetAddressTypeNhibMap()
		{
			// Mapped to table NADDRTP with read-write second-level caching; unlike the net address
			// maps, no primary-key column name is set here.
			this.TableName("NADDRTP");
		    this.Cache(c => c.Usage(CacheUsage.ReadWrite));
		}
	}

	public class NetAddressTypeValidator : ValidationDefEx<NetAddressType>
	{
		public NetAddressTypeValidator()
		{
			Define(x => x.Code).NotNullableAndNotEmpty();
			// Code must be non-empty and unique across types, and Description must be non-empty.
			DefineUniqueIndex(x => x.Code);
			Define(x => x.Description).NotNullableAndNotEmpty();
		}
	}

	public class NetAddressTypeConfiguration : EntityConfiguration<NetAddressType>
	{
		protected override void Initialize()
		{
			// Keeps Code out of batch updates, since one Code written to several rows at once
			// would clash with its unique index.
			Define(c => c.Code).SetExcludeFromBatchUpdate();
		}
	}
}
