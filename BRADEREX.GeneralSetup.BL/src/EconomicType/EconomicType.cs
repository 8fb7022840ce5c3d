/*
 * Defines the versioned economic type entity, which has a code, a description, notes and a
 * predefined flag. Its NHibernate mapping stores it in table ECNMC_TP with read-write caching. Its
 * validator requires a non-empty, unique Code and a non-empty Description. Its CRUD rights are
 * listed under the entity's localized name.
 */
using BRADEREX.GeneralSetup.BL.Modularity;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

using FastEnumUtility;
namespace BRADEREX.GeneralSetup.BL.EconomicType
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName(nameof(SR.EconomicType), typeof(SR))]
	[ClassId("E5E93E85-6B55-45CB-A98B-CDE455245D4E")]
	[LookupEntity(false)]
	[EntityCategory(typeof(SetupCategoryStp), EntityUsage.AllPossible, order: 52)]
	public class EconomicType : EntityVersioned<long>, IEntityWithCode, IHasPredefined
	{
		public virtual string Code { get; set; }

		public virtual string Description { get; set; }

		public virtual string Notes { get; set; }

		public virtual bool IsPredefined { get; set; }
	}

	public class EconomicTypeNhibMap : ClassMapping<EconomicType>
	{
		public EconomicTypeNhibMap()
		{
			this.TableName("ECNMC_TP");
			Cache(c => c.Usage(CacheUsage.ReadWrite));
		}
	}

	public class EconomicTypeValidator : BaseWithPredefinedValidator<EconomicType>
	{
		public EconomicTypeValidator()
		{
			Define(p => p.Code).NotNullableAndNotEmpty();
			DefineUniqueIndex(x => x.Code, null);
			Define(e => e.Description).NotNullableAndNotEmpty();
		}
	}

	[ClassId("0952B5E4-DDAF-46AC-82B5-D306EC74AF61")]
	public class EconomicTypeRights : CrudRights<EconomicType>
	{
		/// <summary>
		/// The rights node uses the same localized resource string as the entity's display name.
		/// </summary>
		public override string NodeName
		{
			get { return SR.EconomicType; }
		}
	}
}
