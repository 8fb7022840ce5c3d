/*
 * Declares which DTO fields each grid model property needs, for the reconciliation result
 * statistics grid. Account id and name come first, then the bank-side (Bnk_) counts and the
 * opposite-side (Opp_) counts. Most entries map a model property to the DTO field of the same
 * name. The two Remaining entries each list that side's ImportedCount and NotRecOnStartCount. The
 * base class asks for this map through InitDependencyMap.
 */
using BRADEREX.Reconciliation.BL.Data.Portlets;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;
using BRADEREX.Reconciliation.BL.Data;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    public class RcnResStatsGridBuilder : BaseCustomCellIndexModel<RcnResultStatsModel, RcnResultStatsDto>
    {
        /// <summary>
        /// Keys are expression trees, and Expression does not override Equals. Each lambda is
        /// therefore a distinct key, so a second entry for the same model member would be stored
        /// rather than throw.
        /// </summary>
        protected override Dictionary<Expression<System.Func<RcnResultStatsModel, object>>, Expression<System.Func<RcnResultStatsDto, object>>[]> InitDependencyMap()
        {
            // For example, a Bnk_Remaining cell lists both Bnk_ImportedCount and
            // Bnk_NotRecOnStartCount as dependencies, while Bnk_ImportedCount alone lists only
            // itself. Opp_Remaining follows the same pattern on the opposite side.
            var res = new Dictionary<Expression<System.Func<RcnResultStatsModel, object>>, Expression<System.Func<RcnResultStatsDto, object>>[]>
            {
                {m => m.AccountId, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.AccountId} },
                {m => m.AccountName, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.AccountName} },
                {m => m.Bnk_EntriesOnStartCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Bnk_EntriesOnStartCount} },
                {m => m.Bnk_RecOnStartCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Bnk_RecOnStartCount} },
                {m => m.Bnk_NotRecOnStartCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Bnk_NotRecOnStartCount} },
                {m => m.Bnk_ImportedCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Bnk_ImportedCount} },
                {m => m.Bnk_EntriesCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Bnk_EntriesCount} },
                {m => m.Bnk_NonReconciledCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Bnk_NonReconciledCount} },
                {m => m.Bnk_AutoReconciledCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Bnk_AutoReconciledCount} },
                {m => m.Bnk_ManualReconciledCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Bnk_ManualReconciledCount} },
                {m => m.Bnk_ProposalsCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Bnk_ProposalsCount} },
                {m => m.Bnk_Remaining, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Bnk_ImportedCount, t => t.Bnk_NotRecOnStartCount} },

                {m => m.Opp_EntriesOnStartCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Opp_EntriesOnStartCount} },
                {m => m.Opp_RecOnStartCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Opp_RecOnStartCount} },
                {m => m.Opp_NotRecOnStartCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Opp_NotRecOnStartCount} },
                {m => m.Opp_ImportedCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Opp_ImportedCount} },
                {m => m.Opp_EntriesCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Opp_EntriesCount} },
                {m => m.Opp_NonReconciledCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Opp_NonReconciledCount} },
                {m => m.Opp_AutoReconciledCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Opp_AutoReconciledCount} },
                {m => m.Opp_ManualReconciledCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Opp_ManualReconciledCount} },
                {m => m.Opp_ProposalsCount, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Opp_ProposalsCount} },
                {m => m.Opp_Remaining, new Expression<System.Func<RcnResultStatsDto, object>>[]{ t => t.Opp_ImportedCount, t => t.Opp_NotRecOnStartCount} }
            };

            // Each call returns a newly built dictionary, so callers may keep or change it without
            // affecting later calls.
            return res;
        }
    }
}
