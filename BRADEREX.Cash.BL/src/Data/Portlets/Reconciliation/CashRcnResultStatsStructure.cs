/*
 * Describes the unbound structure behind the results stats portlet: it is keyed by SUFFIX and
 * built over RcnBnkFlowResult, and CashRcnResultStatsFilter passes the same type through
 * STRUCTURE_FOR_TYPE. The remaining classes are empty subclasses that bind the NHibernate map,
 * base map, repository, rights definition and validator bases to this structure and the results
 * stats rights.
 */
namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation {
    using System;
    using System.Security.Cryptography;
    using BRADEREX.Cash.BL.Modularity;
    using BRADEREX.Cash.BL.Setup.AutoRec;
    using NHibernate.Mapping.ByCode;
    using MiroLin.BL;
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Tools;

    //-----Manual non-generated code-----

    [DisplayEntityName("RcnResStatsStructure", typeof(SR))]
    [MiroLin.Tools.ClassId("1A88B1A9-9070-470B-9DBC-ABF1E79C823B")]
    [EntityCategory(typeof(SetupAnalysisCategoryCash), EntityUsage.Portelt, false, 31)]
    public class CashRcnResultStatsStructure : EntityUnboundStructure<CashRcnResultStatsRights> {
        public CashRcnResultStatsStructure()
            : base(SUFFIX, STRUCTURE_FOR_TYPE) {
        }

        /// <summary>
        /// Static readonly, so it is set before any constructor here or in CashRcnResultStatsFilter
        /// reads it in a base call.
        /// </summary>
        public static readonly Type STRUCTURE_FOR_TYPE = typeof(RcnBnkFlowResult);
        public const string SUFFIX = "CSH_RCN_RES_STATS";
    }

    public class CashRcnResultStatsStructureNHibMap : EntityUnboundStructureNhibMap<CashRcnResultStatsStructure> {
    }

    public class CashRcnResultStatsStructureMap : EntityUnboundStructureBaseMap<CashRcnResultStatsStructure> {
    }

    public class CashRcnResultStatsStructureRepository : EntityUnboundStructureRepositoryBase<CashRcnResultStatsStructure> {
    }

    public class CashRcnResultStatsStructureRightDef : EntityProjectionSettingsRepositoryViewDef<CashRcnResultStatsStructure, CashRcnResultStatsStructureRepository, CashRcnResultStatsRights> {
    }

    public class CashRcnResultStatsStructureValidator : EntityUnboundStructureValidatorBase<CashRcnResultStatsStructure> {
    }
}
