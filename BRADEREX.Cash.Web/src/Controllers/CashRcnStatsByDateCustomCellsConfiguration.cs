/*
 * Configures the predefined custom cells of the cash reconciliation statistics-by-date grid by
 * closing the generic base over the cash filter, account, model, DTO and rights types. It supplies
 * a table from cell key to localized caption, and passes the base a fixed identifier string, a new
 * grid builder and a portlet name.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet;
using BRADEREX.Reconciliation.BL.Data;
using ALRIMEX.Web.Main.Models.CustomCellTemplates.RecPortlets;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// All behaviour comes from the base class; this type only fixes the type arguments and
    /// supplies the caption table and constructor arguments below.
    /// </summary>
    public class CashRcnStatsByDateCustomCellsConfiguration : RcnStatsByDatePredefinedCustomCellGridBase< CashRcnStatsByDateFilterDto, CashRcnStatsByDateFilter, Account2Cash, RcnStatsDateFilterType, CashRcnStatsByDateModel, CashRcnStatsByDateDto, CashRcnStatsByDatePortletRights >
    {
        /// <summary>
        /// Expression-bodied, so each read builds a fresh dictionary. Opp_ keys mirror the Bnk_
        /// keys but take the Cf_-prefixed resources, and keys such as No, the dates,
        /// NotRecOnEndCount and UnReconciledCount have no caption entry here.
        /// </summary>
        protected override Dictionary<string, string> LocalizationForCells => new Dictionary<string, string>()
        {
            { "FriendlyPeriodName", SR.FriendlyPeriodName },
            { "Bnk_NotRecOnStartCount", SR.NotRecOnStartCount },
            { "Bnk_ImportedCount", SR.ImportedCount },
            { "Bnk_AutoReconciledCount", SR.AutoReconciledCount },
            { "Bnk_ManualReconciledCount", SR.ManualReconciledCount },
            { "Bnk_EntriesCount", SR.EntriesCount },
            { "Bnk_ArAndMrReconciledMultiInfo", SR.Reconciled_AR_MR_MultipleInfo },
            { "Bnk_ArAndMrReconciled", SR.Reconciled_AR_MR },
            { "Bnk_Remaining", SR.Remaining },
            { "Bnk_RecToRemaining", SR.RecToRemaining },
            { "Opp_NotRecOnStartCount", SR.Cf_NotRecOnStartCount },
            { "Opp_ImportedCount", SR.Cf_ImportedCount },
            { "Opp_AutoReconciledCount", SR.Cf_AutoReconciledCount },
            { "Opp_ManualReconciledCount", SR.Cf_ManualReconciledCount },
            { "Opp_EntriesCount", SR.Cf_EntriesCount },
            { "Opp_ArAndMrReconciledMultiInfo", SR.Cf_Reconciled_AR_MR_MultipleInfo },
            { "Opp_ArAndMrReconciled", SR.Cf_Reconciled_AR_MR },
            { "Opp_Remaining", SR.Cf_Remaining },
            { "Opp_RecToRemaining", SR.Cf_RecToRemaining },
        }; 

        public CashRcnStatsByDateCustomCellsConfiguration() : base("CASH_RCN_STATS_BY_DATE", new CashRcnStatsByDateGridBuilder(), "CashRcnStatsByDatePortlet")
        {
        }
    }
}
