/*
 * Ties the results stats filter to its rights type, whose node name is the localized RcnResStats
 * resource text, and binds filter, repository and rights together in RcnResultStatsFilterRightDef.
 */
namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation {
    using NHibernate.Mapping.ByCode;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tools;

    [MiroLin.Tools.ClassId("7D421EA9-1D69-42B1-AE80-F1EC4699B8C5")]
    public class CashRcnResultStatsRights : BasePortletRights<CashRcnResultStatsFilter> {
        public override string NodeName {
            get { return BRADEREX.Cash.BL.SR.RcnResStats; }
        }
    }

    public class RcnResultStatsFilterRightDef : EntityProjectionSettingsRepositoryFltDef<CashRcnResultStatsFilter, CashRcnResultFilterRepository, CashRcnResultStatsRights> {
    }
}
