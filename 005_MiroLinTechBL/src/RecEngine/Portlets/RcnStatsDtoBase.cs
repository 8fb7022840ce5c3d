using System;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL.RecEngine.Portlets
{
    /// <summary>One row of a reconciliation statistics portlet: the counts of the bank side (Bnk_) and of the opposite side (Opp_).</summary>
    public abstract class RcnStatsDtoBase
    {
        public long Bnk_NotRecOnStartCount { get; set; }
        public long Bnk_ImportedCount { get; set; }
        public long Bnk_AutoReconciledCount { get; set; }
        public long Bnk_ManualReconciledCount { get; set; }
        public long Bnk_EntriesCount { get; set; }

        public long Opp_NotRecOnStartCount { get; set; }
        public long Opp_ImportedCount { get; set; }
        public long Opp_AutoReconciledCount { get; set; }
        public long Opp_ManualReconciledCount { get; set; }
        public long Opp_EntriesCount { get; set; }
    }

    /// <summary>A statistics row with the filter it was read by.</summary>
    public abstract class RcnStatsDtoBase<TFilter, TAccount, TRcnFilterType, TFRContainer> : RcnStatsDtoBase
        where TFilter : RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        public TFilter Filter { get; set; }
    }
}

namespace MiroLin.Tech.BL.RecEngine.Portlets.Result
{
    /// <summary>Result statistics of one account (or dimension entity).</summary>
    public abstract class RcnResultStatsDtoBase<TFilter, TAccount, TRcnFilterType, TFRContainer> : RcnStatsDtoBase<TFilter, TAccount, TRcnFilterType, TFRContainer>
        where TFilter : RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        public string AccountId { get; set; }
        public string AccountName { get; set; }
        public long Bnk_EntriesOnStartCount { get; set; }
        public long Bnk_RecOnStartCount { get; set; }
        public long Bnk_NonReconciledCount { get; set; }
        public long Bnk_ProposalsCount { get; set; }
        public long Opp_EntriesOnStartCount { get; set; }
        public long Opp_RecOnStartCount { get; set; }
        public long Opp_NonReconciledCount { get; set; }
        public long Opp_ProposalsCount { get; set; }
    }
}

namespace MiroLin.Tech.BL.RecEngine.Portlets.ByDate
{
    /// <summary>Statistics of one period [DateFrom, DateTo), numbered by No.</summary>
    public abstract class RcnStatsByDateDtoBase<TFilter, TAccount, TRcnFilterType, TFRContainer> : RcnStatsDtoBase<TFilter, TAccount, TRcnFilterType, TFRContainer>
        where TFilter : RcnStatsByDateFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        public long No { get; set; }
        public string FriendlyPeriodName { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }
}
