using System.Collections.Generic;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.Reconciliation.BL.Setup;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    public class RcnStatsByDateDto
        : RcnStatsByDateDtoBase<
            RcnStatsByDateFilter,
            Account2Rec,
            RcnStatsDateFilterType,
            RcnStatsByDateRights>
    {
        /// <summary>
        /// Bank ids to filter by when mapping to general ledger ids; set from outside this type.
        /// </summary>
        public IReadOnlyList<long> BnkIdToGlIdFilter { get; set; }

        /// <summary>Entries reconciled automatically or manually in the period.</summary>
        public long Bnk_ArAndMrReconciled => Bnk_AutoReconciledCount + Bnk_ManualReconciledCount;
        public long Opp_ArAndMrReconciled => Opp_AutoReconciledCount + Opp_ManualReconciledCount;

        /// <summary>
        /// Entries left to reconcile: by modification date the open ones at start, the imported ones
        /// and those still open at the end that these do not explain; by transaction date the imported ones.
        /// </summary>
        public long Bnk_Remaining => Remaining(Bnk_NotRecOnStartCount, Bnk_ImportedCount, Bnk_ArAndMrReconciled, Bnk_NotRecOnEndCount);
        public long Opp_Remaining => Remaining(Opp_NotRecOnStartCount, Opp_ImportedCount, Opp_ArAndMrReconciled, Opp_NotRecOnEndCount);

        private long Remaining(long notRecOnStart, long imported, long reconciled, long notRecOnEnd)
        {
            if (Filter?.DateFilterType != RcnStatsDateFilterType.ModificationDate)
                return imported;
            var explained = notRecOnStart + imported - reconciled;
            return notRecOnStart + imported + (notRecOnEnd <= explained ? 0 : notRecOnEnd - explained);
        }
    }
}
