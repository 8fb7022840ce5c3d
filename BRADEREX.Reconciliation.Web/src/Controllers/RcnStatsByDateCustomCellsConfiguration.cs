/*
 * Configures the custom-cell grid of the stats-by-date portlet: the constructor hands the base
 * class a grid key, a grid builder and the portlet name, and the class supplies a map from column
 * names to localized labels. The base class is generic over the filter, account, date filter type,
 * model, DTO and rights types, and this class fixes all of them for this portlet.
 */
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.CustomCellTemplates.RecPortlets;
namespace BRADEREX.Reconciliation.Web.Controllers
{
    /// <summary>
    /// Only keys in the label map get a label from this class; model columns such as No, DateFrom,
    /// DateTo and the NotRecOnEnd and UnReconciled counts have no entry in it, and a duplicate key
    /// in that map would throw on every read.
    /// </summary>
    public class RcnStatsByDateCustomCellsConfiguration
        : RcnStatsByDatePredefinedCustomCellGridBase<RcnStatsByDateFilterDto, RcnStatsByDateFilter, Account2Rec, RcnStatsDateFilterType, RcnStatsByDateModel, RcnStatsByDateDto, RcnStatsByDateRights>
    {
        /// <summary>
        /// Each configuration instance gets its own RcnStatsByDateGridBuilder, whose dependency map
        /// links model columns to DTO fields.
        /// </summary>
        public RcnStatsByDateCustomCellsConfiguration()
            : base("RCN_STATS_BY_DATE", new RcnStatsByDateGridBuilder(), "RcnStatsByDatePortlet") { }

        /// <summary>
        /// Keys are column names as strings, so renaming a model property without changing its key
        /// leaves that column without its label here. Built on each read, so the labels follow
        /// the current user's culture.
        /// </summary>
        protected static Dictionary<string, string> _localizationForCells =>
            new Dictionary<string, string>() {

                    {"FriendlyPeriodName", SR.FriendlyPeriodName},

                    {"Bnk_NotRecOnStartCount", SR.NotRecOnStartCount},
                    {"Bnk_ImportedCount", SR.ImportedCount},
                    {"Bnk_AutoReconciledCount", SR.AutoReconciledCount},
                    {"Bnk_ManualReconciledCount", SR.ManualReconciledCount},
                    {"Bnk_EntriesCount", SR.EntriesCount},
                    {"Bnk_ArAndMrReconciledMultiInfo", SR.Reconciled_AR_MR_MultipleInfo},
                    {"Bnk_ArAndMrReconciled", SR.Reconciled_AR_MR},
                    {"Bnk_Remaining", SR.Remaining},
                    {"Bnk_RecToRemaining", SR.RecToRemaining},

                    {"Opp_NotRecOnStartCount", SR.GL_NotRecOnStartCount},
                    {"Opp_ImportedCount", SR.GL_ImportedCount},
                    {"Opp_AutoReconciledCount", SR.GL_AutoReconciledCount},
                    {"Opp_ManualReconciledCount", SR.GL_ManualReconciledCount},
                    {"Opp_EntriesCount", SR.GL_EntriesCount},
                    {"Opp_ArAndMrReconciledMultiInfo", SR.GL_Reconciled_AR_MR_MultipleInfo},
                    {"Opp_ArAndMrReconciled", SR.GL_Reconciled_AR_MR},
                    {"Opp_Remaining", SR.GL_Remaining},
                    {"Opp_RecToRemaining", SR.GL_RecToRemaining}

                };

        /// <summary>
        /// Every instance reads the same map, built for the current culture.
        /// </summary>
        protected override Dictionary<string, string> LocalizationForCells => _localizationForCells;
    }
}
