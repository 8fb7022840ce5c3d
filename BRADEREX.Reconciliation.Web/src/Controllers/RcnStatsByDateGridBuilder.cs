/*
 * Declares, for each column of the stats-by-date grid model, which DTO properties its value comes
 * from, and hands that map to the base class through InitDependencyMap. Keys and values are lambda
 * expressions, so properties are named in a way the compiler checks rather than as strings. Bank
 * (Bnk_) and opposite-side (Opp_) columns follow the same pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
namespace BRADEREX.Reconciliation.Web.Controllers
{
    using BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet;

    public class RcnStatsByDateGridBuilder
        : BaseCustomCellIndexModel<RcnStatsByDateModel, RcnStatsByDateDto>
    {
        protected override Dictionary<Expression<Func<RcnStatsByDateModel, object>>, Expression<Func<RcnStatsByDateDto, object>>[]> InitDependencyMap()
        {
            // Expression objects compare by reference, so Add never rejects a repeated column
            // here; listing a column twice would give two separate entries.
            var d = new Dictionary<Expression<Func<RcnStatsByDateModel, object>>, Expression<Func<RcnStatsByDateDto, object>>[]>();

            d.Add(t => t.No, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.No });

            d.Add(t => t.FriendlyPeriodName, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.FriendlyPeriodName });

            d.Add(t => t.DateFrom, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.DateFrom });
            d.Add(t => t.DateTo, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.DateTo });
            // Both invariant date columns read the same DTO fields as the plain date columns, so
            // the two forms of each date share one source field.
            d.Add(t => t.DateFromInvariant, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.DateFrom });
            d.Add(t => t.DateToInvariant, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.DateTo });

            d.Add(t => t.Bnk_NotRecOnStartCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Bnk_NotRecOnStartCount });
            d.Add(t => t.Bnk_ImportedCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Bnk_ImportedCount });
            d.Add(t => t.Bnk_AutoReconciledCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Bnk_AutoReconciledCount });
            d.Add(t => t.Bnk_ManualReconciledCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Bnk_ManualReconciledCount });
            d.Add(t => t.Bnk_NotRecOnEndCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Bnk_NotRecOnEndCount });
            // EntriesCount lists only ImportedCount as its source, not a DTO field of its own.
            d.Add(t => t.Bnk_EntriesCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Bnk_ImportedCount });
            // UnReconciledCount and Remaining each list the start, imported, auto and manual
            // counts; if the inputs behind either column change, this list must change with it.
            d.Add(t => t.Bnk_UnReconciledCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Bnk_NotRecOnStartCount, t => t.Bnk_ImportedCount, t => t.Bnk_AutoReconciledCount, t => t.Bnk_ManualReconciledCount });
            // The combined reconciled column depends on the auto and manual counts only.
            d.Add(t => t.Bnk_ArAndMrReconciled, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Bnk_AutoReconciledCount, t => t.Bnk_ManualReconciledCount });
            d.Add(t => t.Bnk_Remaining, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Bnk_NotRecOnStartCount, t => t.Bnk_ImportedCount, t => t.Bnk_AutoReconciledCount, t => t.Bnk_ManualReconciledCount });

            // The opposite-side block mirrors the bank block entry for entry, including the
            // derived columns.
            d.Add(t => t.Opp_NotRecOnStartCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Opp_NotRecOnStartCount });
            d.Add(t => t.Opp_ImportedCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Opp_ImportedCount });
            d.Add(t => t.Opp_AutoReconciledCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Opp_AutoReconciledCount });
            d.Add(t => t.Opp_ManualReconciledCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Opp_ManualReconciledCount });
            d.Add(t => t.Opp_NotRecOnEndCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Opp_NotRecOnEndCount });
            d.Add(t => t.Opp_EntriesCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Opp_ImportedCount });
            d.Add(t => t.Opp_UnReconciledCount, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Opp_NotRecOnStartCount, t => t.Opp_ImportedCount, t => t.Opp_AutoReconciledCount, t => t.Opp_ManualReconciledCount });
            d.Add(t => t.Opp_ArAndMrReconciled, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Opp_AutoReconciledCount, t => t.Opp_ManualReconciledCount });
            d.Add(t => t.Opp_Remaining, new Expression<Func<RcnStatsByDateDto, object>>[] { t => t.Opp_NotRecOnStartCount, t => t.Opp_ImportedCount, t => t.Opp_AutoReconciledCount, t => t.Opp_ManualReconciledCount });

            // A new map is built on each call.
            return d;
        }
    }
}
