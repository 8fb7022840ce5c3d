/*
 * Declares which DTO properties each model property of the cash reconciliation statistics-by-date
 * grid is derived from. Its single override builds a dictionary keyed by model property
 * expressions, each value an array of DTO property expressions. Plain columns map one-to-one,
 * while computed columns list every count they combine, so this map is the place to update when a
 * model column gains or changes an input.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet;
using BRADEREX.Reconciliation.BL.Data;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace BRADEREX.Cash.Web.Controllers
{
    internal class CashRcnStatsByDateGridBuilder : BaseCustomCellIndexModel<CashRcnStatsByDateModel, CashRcnStatsByDateDto>
    {
        /// <summary>
        /// Builds a new map on each call and adds entries in column order: shared period columns
        /// first, then the Bnk_ group, then a parallel Opp_ group.
        /// </summary>
        protected override Dictionary<Expression<Func<CashRcnStatsByDateModel, object>>, Expression<Func<CashRcnStatsByDateDto, object>>[]> InitDependencyMap()
        {
            Dictionary<Expression<Func<CashRcnStatsByDateModel, object>>, Expression<Func<CashRcnStatsByDateDto, object>>[]> dependencyMap = new Dictionary<Expression<Func<CashRcnStatsByDateModel, object>>, Expression<Func<CashRcnStatsByDateDto, object>>[]>();

            dependencyMap.Add(t => t.No, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.No});
            dependencyMap.Add(t => t.FriendlyPeriodName, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.FriendlyPeriodName});
            dependencyMap.Add(t => t.DateFrom, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.DateFrom});
            dependencyMap.Add(t => t.DateTo, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.DateTo});
            // The invariant date columns have no DTO field of their own; they read the same
            // DateFrom and DateTo as the plain date columns above.
            dependencyMap.Add(t => t.DateFromInvariant, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.DateFrom});
            dependencyMap.Add(t => t.DateToInvariant, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.DateTo});

            dependencyMap.Add(t => t.Bnk_NotRecOnStartCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Bnk_NotRecOnStartCount});
            dependencyMap.Add(t => t.Bnk_ImportedCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Bnk_ImportedCount});
            dependencyMap.Add(t => t.Bnk_AutoReconciledCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Bnk_AutoReconciledCount});
            dependencyMap.Add(t => t.Bnk_ManualReconciledCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Bnk_ManualReconciledCount});
            // NotRecOnEndCount is read from the DTO field of the same name, not from the start,
            // imported and reconciled counts.
            dependencyMap.Add(t => t.Bnk_NotRecOnEndCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Bnk_NotRecOnEndCount});
            // EntriesCount is sourced from ImportedCount alone, not from a DTO EntriesCount field.
            dependencyMap.Add(t => t.Bnk_EntriesCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Bnk_ImportedCount});
            // UnReconciledCount lists all four flow counts (not reconciled at start, imported,
            // auto reconciled, manual reconciled), so a change to any of them affects this column.
            dependencyMap.Add(t => t.Bnk_UnReconciledCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Bnk_NotRecOnStartCount, t => t.Bnk_ImportedCount, t => t.Bnk_AutoReconciledCount, t => t.Bnk_ManualReconciledCount});
            // ArAndMrReconciled combines only the auto and manual reconciled counts.
            dependencyMap.Add(t => t.Bnk_ArAndMrReconciled, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Bnk_AutoReconciledCount, t => t.Bnk_ManualReconciledCount});
            // Remaining lists exactly the same four inputs as UnReconciledCount.
            dependencyMap.Add(t => t.Bnk_Remaining, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Bnk_NotRecOnStartCount, t => t.Bnk_ImportedCount, t => t.Bnk_AutoReconciledCount, t => t.Bnk_ManualReconciledCount});


            // This block mirrors the Bnk_ block entry for entry against the Opp_ DTO fields,
            // including EntriesCount reading ImportedCount and both UnReconciledCount and
            // Remaining reading the four flow counts.
            dependencyMap.Add(t => t.Opp_NotRecOnStartCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Opp_NotRecOnStartCount});
            dependencyMap.Add(t => t.Opp_ImportedCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Opp_ImportedCount});
            dependencyMap.Add(t => t.Opp_AutoReconciledCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Opp_AutoReconciledCount});
            dependencyMap.Add(t => t.Opp_ManualReconciledCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Opp_ManualReconciledCount});
            dependencyMap.Add(t => t.Opp_NotRecOnEndCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Opp_NotRecOnEndCount});
            dependencyMap.Add(t => t.Opp_EntriesCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Opp_ImportedCount});
            dependencyMap.Add(t => t.Opp_UnReconciledCount, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Opp_NotRecOnStartCount, t => t.Opp_ImportedCount, t => t.Opp_AutoReconciledCount, t => t.Opp_ManualReconciledCount});
            dependencyMap.Add(t => t.Opp_ArAndMrReconciled, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Opp_AutoReconciledCount, t => t.Opp_ManualReconciledCount});
            dependencyMap.Add(t => t.Opp_Remaining, new Expression<Func<CashRcnStatsByDateDto, object>>[] {t => t.Opp_NotRecOnStartCount, t => t.Opp_ImportedCount, t => t.Opp_AutoReconciledCount, t => t.Opp_ManualReconciledCount});
            return dependencyMap;
        }
    }
}
