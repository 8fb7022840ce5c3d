/*
 * Binds the results stats filter to the shared reconciliation stats validator base, using the cash
 * account, date filter type and rights types, and to the generic filter-tree comparer; neither
 * class adds members.
 */
namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation {
    using BRADEREX.Cash.BL.Setup;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.BL.Localization;
    using MiroLin.Tools;
    using MiroLin.Tech.BL.RecEngine;
    using BRADEREX.Cash.BL.Modularity;

    public class CashRcnResultFilterValidator : RcnStatsFilterValidatorBase<CashRcnResultStatsFilter, Account2Cash, RcnStatsDateFilterType, CashRcnResultStatsRights> {
    }

    //-----Manual non-generated code-----
    public class CashRcnResultStatsFilterTreeComparer : BaseEntityFilterParametersTreeComparer<CashRcnResultStatsFilter> {
    }
}
