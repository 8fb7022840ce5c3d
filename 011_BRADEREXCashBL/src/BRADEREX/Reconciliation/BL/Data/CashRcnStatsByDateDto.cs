using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <summary>
    /// Dashboard panel data for cash reconciliation statistics grouped by date, typed to cash
    /// filter and rights.
    /// </summary>
    public class CashRcnStatsByDateDto : MiroLin.Tech.BL.RecEngine.RcnStatsByDateDtoBase<CashRcnStatsByDateFilter, Cash.BL.Setup.Account2Cash, RcnStatsDateFilterType, CashRcnStatsByDatePortletRights>
    {
        /// <summary>
        /// Optional account identifiers that narrow the figures.
        /// </summary>
        public IReadOnlyList<long> AccIds { get; set; }

        /// <summary>Entries reconciled automatically or manually in the period.</summary>
        public long Bnk_ArAndMrReconciled => Bnk_AutoReconciledCount + Bnk_ManualReconciledCount;
        public long Opp_ArAndMrReconciled => Opp_AutoReconciledCount + Opp_ManualReconciledCount;

        /// <summary>
        /// Entries left to reconcile: by modification date the open ones at start, the imported ones
        /// and those still open at the end that these do not explain; by the other dates the imported ones.
        /// </summary>
        public long Bnk_Remaining => Remaining(Bnk_NotRecOnStartCount, Bnk_ImportedCount, Bnk_ArAndMrReconciled, Bnk_NotRecOnEndCount);
        public long Opp_Remaining => Remaining(Opp_NotRecOnStartCount, Opp_ImportedCount, Opp_ArAndMrReconciled, Opp_NotRecOnEndCount);

        private long Remaining(long notRecOnStart, long imported, long reconciled, long notRecOnEnd)
        {
            if (Filter?.DateFilterType != RcnStatsDateFilterType.ModificationDateTime)
                return imported;
            var explained = notRecOnStart + imported - reconciled;
            return notRecOnStart + imported + (notRecOnEnd <= explained ? 0 : notRecOnEnd - explained);
        }
    }
}
