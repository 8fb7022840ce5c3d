/*
 * Enums that configure the reconciliation summary portlet: which balance set to use, the kind of
 * each output row, the reconciled status filter, subtotal grouping, sort order and reporting
 * level. Display attributes resolve their names from SR.
 */
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    public enum BalanceResultType : byte
    {
        AccountBalances = 0,
        GlAccountBalances = 1
    }
    /// <summary>
    /// Internal, so only this assembly can use these row kinds.
    /// </summary>
    internal enum RecSummaryPortetRowType
    {
        Default = 0,
        Aggregation = 1,
        EntryRow = 2,
        EntityAggregation = 3
    }
    public enum RecSummaryPortletStatus
    {
        [Display(Name = "NonReconciled", ResourceType = typeof(SR))]
        NonReconciled = 0,
        [Display(Name = "Reconciled", ResourceType = typeof(SR))]
        Reconciled = 1,
    }
    /// <summary>
    /// None takes 0 here, so the shared labels shift by one against the sort enum.
    /// </summary>
    public enum RecSummaryPortletSubtotalBy
    {
        [Display(Name = "None", ResourceType = typeof(SR))]
        None = 0,
        [Display(Name = "BTC_GlType", ResourceType = typeof(SR))]
        BTC_GlType = 1,
        [Display(Name = "Trx_GlDate", ResourceType = typeof(SR))]
        Trx_GLDate = 2,
        [Display(Name = "ValueDate", ResourceType = typeof(SR))]
        ValDate = 3,
    }
    /// <summary>
    /// With no None member, the same label has a different number here: Trx_GLDate is 2 in the
    /// subtotal enum but 1 in this one.
    /// </summary>
    public enum RecSummaryPortletSortBy
    {
        [Display(Name = "BTC_GlType", ResourceType = typeof(SR))]
        BTC_GlType = 0,
        [Display(Name = "Trx_GlDate", ResourceType = typeof(SR))]
        Trx_GLDate = 1,
        [Display(Name = "ValueDate", ResourceType = typeof(SR))]
        ValDate = 2,
        [Display(Name = "ReconciliationDate", ResourceType = typeof(SR))]
        RecDate = 3,
        [Display(Name = "Cheque", ResourceType = typeof(SR))]
        Cheque = 4,
        [Display(Name = "Amount", ResourceType = typeof(SR))]
        Amount = 5,
    }

    public enum RecSummaryPortletReportBy
    {
        [Display(Name = "Account", ResourceType = typeof(SR))]
        Account = 0,
        [Display(Name = "Company", ResourceType = typeof(SR))]
        Company = 1,
    }
}
