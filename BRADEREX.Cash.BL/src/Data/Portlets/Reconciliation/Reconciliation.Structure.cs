using System;
using System.Data.SqlTypes;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityTemplates;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation {

    /// <summary>
    /// Structure Entity for Cash Reconciliation Statistics Portlet
    /// </summary>
    [DisplayEntityName("CashRcnStatsByDateStructure", typeof(SR))]
    [ClassId("025E41DE-EB5E-4903-BAD1-6DB00E47F5CC")]
    [EntityCategory(typeof(Modularity.SetupAnalysisCategoryCash), EntityUsage.AllPossible, false, 21)]
    public class CashRcnStatsByDateStructure : EntityUnboundStructure<CashRcnStatsByDatePortletRights> {
        /// <summary>
        /// Key of this structure; changing it breaks the link to structures already saved under the
        /// old key.
        /// </summary>
        public const string SUFFIX = "CASH_RCN_STATS_BY_DATE";
        /// <summary>
        /// The structure describes the columns of StructureForType; it is not bound to an entity of
        /// its own.
        /// </summary>
        public CashRcnStatsByDateStructure() : base(SUFFIX, StructureForType) { }

        /// <summary>
        /// RcnBnkFlowResult is the row type whose fields the portlet layout offers.
        /// </summary>
        public static readonly Type StructureForType=typeof(RcnBnkFlowResult);
    }

    /// <summary>
    /// Mapping for Cash Reconciliation Statistics Portlet Structure
    /// </summary>
    public class CashRcnStatsByDateStructureNHibMap : EntityUnboundStructureNhibMap<CashRcnStatsByDateStructure> {
    }

    /// <summary>
    /// Mapping for Cash Reconciliation Statistics Portlet Structure
    /// </summary>
    public class CashRcnStatsByDateStructureMap : EntityUnboundStructureBaseMap<CashRcnStatsByDateStructure> {
    }

    /// <summary>
    /// Repository for Cash Reconciliation Statistics Portlet Structure
    /// </summary>
    public class CashRcnStatsByDateStructureRepository : EntityUnboundStructureRepositoryBase<CashRcnStatsByDateStructure> {
    }

    /// <summary>
    /// Cash Reconciliation Statistics Portlet Structure Definition
    /// </summary>
    public class CashRcnStatsByDateStructureRightDef : EntityProjectionSettingsRepositoryViewDef<CashRcnStatsByDateStructure, CashRcnStatsByDateStructureRepository, CashRcnStatsByDatePortletRights> {
    }

    /// <summary>
    /// Entity Validator for Cash Reconciliation Statistics Portlet Structure
    /// </summary>
    public class CashRcnStatsByDateStructureValidator : EntityUnboundStructureValidatorBase<CashRcnStatsByDateStructure> {
    }
}
