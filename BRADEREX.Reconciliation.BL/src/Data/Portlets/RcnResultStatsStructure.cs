/*
 * Declares the unbound structure entity behind the result statistics portlet, built over
 * RcnBnkGlResult. It also declares an NHibernate map, a base map, a repository, a
 * projection-settings view definition and a validator, which add nothing and only close their
 * generic bases over it. Its rights type, RcnResultStatsRights, is the same one the matching
 * filter uses.
 */
using System;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.BL.EntityUsage;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.EntityProjectionSettings;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
	[ClassId("51EADD69-CF60-42DA-8728-6C22C11526FD")]
	[DisplayEntityName("RcnResStatsStructure", typeof(SR))]
	[EntityCategory(typeof(SetupAnalysisCategoryRec), EntityUsage.Portelt, false, 31)]
	public class RcnResultStatsStructure : EntityUnboundStructure<RcnResultStatsRights>
	{
		/// <summary>
		/// Holds the same key that this constructor and RcnResultStatsFilter pass to their bases as
		/// literals, so changing one without the others would key them differently.
		/// </summary>
		public const string SUFFIX = "RCN_RES_STATS";
		/// <summary>
		/// type for which structure of the class is designed is used a base
		/// </summary>
		public static readonly Type STRUCTURE_FOR_TYPE = typeof(RcnBnkGlResult);

		public RcnResultStatsStructure() : base("RCN_RES_STATS", STRUCTURE_FOR_TYPE)
		{
		}

	}

	public class RcnResultStatsStructureNHibMap : EntityUnboundStructureNhibMap<RcnResultStatsStructure>
	{
	}

	public class RcnResultStatsStructureMap : EntityUnboundStructureBaseMap<RcnResultStatsStructure>
	{
		public RcnResultStatsStructureMap()
		{
		}
	}
    public class RcnResultStatsStructureRepository : EntityUnboundStructureRepositoryBase<RcnResultStatsStructure>
    {
    }

    public class RcnResultStatsStructureRightDef : EntityProjectionSettingsRepositoryViewDef<RcnResultStatsStructure, RcnResultStatsStructureRepository, RcnResultStatsRights>
    {
    }

	public class RcnResultStatsStructureValidator : EntityUnboundStructureValidatorBase<RcnResultStatsStructure>
	{
	}

}
