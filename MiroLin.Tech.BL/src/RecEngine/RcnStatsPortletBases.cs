/*
 * Base types for reconciliation statistics portlets, shared across modules through type
 * parameters. A saved filter holds accounts, users, a date range kept as strings and a date filter
 * type; subclasses add a DateStep for statistics by date, or processes, rules and a period for
 * result statistics. The NHibernate map stores the result filter's four sets in owned link tables,
 * and the validator rejects a range whose start falls after its end. DTOs carry one row of
 * bank-side and opposite-side counts, the by-date DTO derives reconciled and remaining totals from
 * them, and the portlet loader clamps the page number before calling ReadData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using NHibernate.Mapping.ByCode;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>Length of one period of the statistics by date.</summary>
    public enum DateStep : byte
    {
        /// <summary>
        /// Explicit values fix each step's number regardless of member order, from Day = 0 up to
        /// Year = 7.
        /// </summary>
        Day = 0,
        Week = 1,
        TenDays = 2,
        TwoWeeks = 3,
        Month = 4,
        Quarter = 5,
        SixMonths = 6,
        Year = 7
    }

    /// <summary>Saved filter of a reconciliation statistics portlet: accounts, users and a date range (sliding-date formulas) on the chosen date.</summary>
    public abstract class RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer> : BasePortletFilter<TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        protected RcnStatsFilterBase(string entityPathSuffix, Type masterEntity) : base(entityPathSuffix, masterEntity) { }

        /// <summary>
        /// Accounts and Users start as empty sets, so a newly built filter has non-null
        /// collections.
        /// </summary>
        public virtual ISet<TAccount> Accounts { get; set; } = new HashSet<TAccount>();
        public virtual ISet<User> Users { get; set; } = new HashSet<User>();
        /// <summary>
        /// The range bounds are strings, not dates: the validator below converts them to DateTime?
        /// with FilterParameterConverter before comparing.
        /// </summary>
        public virtual string DateFrom { get; set; }
        public virtual string DateTo { get; set; }
        public virtual TRcnFilterType DateFilterType { get; set; }
        public virtual bool HideFieldsWithNoData { get; set; }
    }

    /// <summary>
    /// Filter for statistics by date; RcnStatsByDateDtoBase accepts only this filter type.
    /// </summary>
    public abstract class RcnStatsByDateFilterBase<TAccount, TRcnFilterType, TFRContainer> : RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        protected RcnStatsByDateFilterBase(string entityPathSuffix, Type masterEntity) : base(entityPathSuffix, masterEntity) { }

        public virtual DateStep DateStep { get; set; }
    }

    /// <summary>Statistics filter that may be narrowed to processes and rules.</summary>
    public abstract class RcnResultStatsFilterBase<TAccount, TRule, TPrm, TElement, TProcess, TProc2Rule, TRcnFilterType, TFRContainer>
        : RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRule : class
        where TProcess : class
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        protected RcnResultStatsFilterBase(string entityPathSuffix, Type masterEntity) : base(entityPathSuffix, masterEntity) { }

        /// <summary>
        /// Rules and Processes start empty like the inherited sets; the result map stores them in
        /// the 2RUL and 2PRC link tables.
        /// </summary>
        public virtual ISet<TRule> Rules { get; set; } = new HashSet<TRule>();
        public virtual ISet<TProcess> Processes { get; set; } = new HashSet<TProcess>();
        public virtual RcnStatsPeriod Period { get; set; }
    }

    /// <summary>Maps the filter and its accounts, users, processes and rules as owned many-to-many links named after its table.</summary>
    public abstract class RcnResultFilterNhibMapBase<TFilter, TAccount, TRule, TPrm, TElement, TProcess, TProc2Rule, TRcnFilterType, TFRContainer>
        : BaseEntityFilterParametersNHibMap<TFilter>
        where TFilter : RcnResultStatsFilterBase<TAccount, TRule, TPrm, TElement, TProcess, TProc2Rule, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRule : class
        where TProcess : class
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        /// <summary>
        /// Same scheme as RcnStatsFilterNhibMapBase with two more sets: for a table FLT the links
        /// go to FLT2ACC, FLT2USR, FLT2PRC and FLT2RUL.
        /// </summary>
        protected RcnResultFilterNhibMapBase(string tableName) : base(tableName)
        {
            TableName(x => x.Accounts, tableName + "2ACC");
            TableName(x => x.Users, tableName + "2USR");
            TableName(x => x.Processes, tableName + "2PRC");
            TableName(x => x.Rules, tableName + "2RUL");
            // Inverse(false) on every set makes the filter the owning side, so saving it writes
            // its link rows.
            Set(x => x.Accounts, c => c.Inverse(false), m => m.ManyToMany());
            Set(x => x.Users, c => c.Inverse(false), m => m.ManyToMany());
            Set(x => x.Processes, c => c.Inverse(false), m => m.ManyToMany());
            Set(x => x.Rules, c => c.Inverse(false), m => m.ManyToMany());
        }
    }

    /// <summary>The date range must not end before it starts.</summary>
    public abstract class RcnStatsFilterValidatorBase<TFilter, TAccount, TRcnFilterType, TFRContainer> : BaseSettingParametersValidator<TFilter>
        where TFilter : RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        protected RcnStatsFilterValidatorBase()
        {
            // The rule needs both bounds at once, so it is attached to the whole filter instead of
            // one property.
            ValidateInstance.By((filter, context) =>
            {
                // A bound whose conversion yields no DateTime becomes null through the as cast,
                // and the range check below is then skipped.
                var from = new FilterParameterConverter(typeof(DateTime?)).ConvertValue(filter.DateFrom, null) as DateTime?;
                var to = new FilterParameterConverter(typeof(DateTime?)).ConvertValue(filter.DateTo, null) as DateTime?;
                // Only a strict inversion fails: a start one day after the end is rejected, equal
                // bounds pass.
                if (from.HasValue && to.HasValue && from > to)
                {
                    // The error is attached to DateTo, its message built with the invariant
                    // culture from both property names and the GreaterThanOrEqual text.
                    context.AddInvalid<TFilter, string>(string.Format(CultureInfo.InvariantCulture, MiroLin.BL.SR.Shouldbe, nameof(filter.DateTo), nameof(filter.DateFrom),
                        MiroLin.BL.SR.GreaterThanOrEqual), f => f.DateTo);
                    return false;
                }
                return true;
            }).WithTags(_tagsForQfValidation);
        }
    }

    /// <summary>Counts of one row of the reconciliation statistics: bank side (Bnk_) and opposite side (Opp_).</summary>
    public abstract class RcnStatsDtoBase
    {
        /// <summary>
        /// Unlike the filter's string bounds, a row carries concrete DateTime bounds, and every
        /// count is a long kept separately per side.
        /// </summary>
        public string AccountName { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public long Bnk_ImportedCount { get; set; }
        public long Bnk_AutoReconciledCount { get; set; }
        public long Bnk_ManualReconciledCount { get; set; }
        public long Bnk_EntriesCount { get; set; }
        public long Bnk_NonReconciledCount { get; set; }
        public long Bnk_ProposalsCount { get; set; }
        public long Bnk_NotRecOnStartCount { get; set; }
        public long Bnk_RecOnStartCount { get; set; }
        public long Bnk_EntriesOnStartCount { get; set; }
        public long Bnk_NotRecOnEndCount { get; set; }
        public long Opp_ImportedCount { get; set; }
        public long Opp_AutoReconciledCount { get; set; }
        public long Opp_ManualReconciledCount { get; set; }
        public long Opp_EntriesCount { get; set; }
        public long Opp_NonReconciledCount { get; set; }
        public long Opp_ProposalsCount { get; set; }
        public long Opp_NotRecOnStartCount { get; set; }
        public long Opp_RecOnStartCount { get; set; }
        public long Opp_EntriesOnStartCount { get; set; }
        public long Opp_NotRecOnEndCount { get; set; }
    }

    /// <summary>
    /// Row of result statistics, carrying its filter, a row number and the account id as a string;
    /// TFilter is unconstrained here.
    /// </summary>
    public abstract class RcnResultStatsDtoBase<TFilter, TAccount, TRcnFilterType, TFRContainer> : RcnStatsDtoBase
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        public long RowNo { get; set; }
        public string AccountId { get; set; }
        public TFilter Filter { get; set; }
    }

    /// <summary>
    /// Row of statistics by date, labelled by No and FriendlyPeriodName; its filter must be a
    /// by-date filter.
    /// </summary>
    public abstract class RcnStatsByDateDtoBase<TFilter, TAccount, TRcnFilterType, TFRContainer> : RcnStatsDtoBase
        where TFilter : RcnStatsByDateFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        public int No { get; set; }
        public string FriendlyPeriodName { get; set; }
        public TFilter Filter { get; set; }

        /// <summary>Entries reconciled automatically or manually in the period.</summary>
        public long Bnk_ArAndMrReconciled => Bnk_AutoReconciledCount + Bnk_ManualReconciledCount;
        /// <summary>
        /// Same sum for the opposite side, e.g. 3 auto plus 2 manual gives 5.
        /// </summary>
        public long Opp_ArAndMrReconciled => Opp_AutoReconciledCount + Opp_ManualReconciledCount;

        /// <summary>
        /// Entries left to reconcile: by modification date the open ones at start, the imported ones
        /// and those still open at the end that these do not explain; by the other dates the imported ones.
        /// </summary>
        public long Bnk_Remaining => Remaining(Bnk_NotRecOnStartCount, Bnk_ImportedCount, Bnk_ArAndMrReconciled, Bnk_NotRecOnEndCount);
        public long Opp_Remaining => Remaining(Opp_NotRecOnStartCount, Opp_ImportedCount, Opp_ArAndMrReconciled, Opp_NotRecOnEndCount);

        /// <summary>Whether the filter counts by the entries' modification date (the module's own date filter type).</summary>
        protected abstract bool ByModificationDate { get; }

        /// <summary>
        /// Example by modification date: 10 open at start, 5 imported, 8 reconciled, 9 open at end;
        /// explained = 10 + 5 - 8 = 7, and since 9 exceeds 7 the result is 10 + 5 + 2 = 17. With 4
        /// open at end, 4 is at most 7, nothing is added and the result is 15. When
        /// ByModificationDate is false the result is just the 5 imported.
        /// </summary>
        private long Remaining(long notRecOnStart, long imported, long reconciled, long notRecOnEnd)
        {
            if (!ByModificationDate)
                return imported;
            // explained goes negative when more entries are reconciled than were open plus
            // imported: 2 open, 1 imported and 5 reconciled give -2, so even 0 open at end adds 2.
            var explained = notRecOnStart + imported - reconciled;
            return notRecOnStart + imported + (notRecOnEnd <= explained ? 0 : notRecOnEnd - explained);
        }
    }
}

namespace MiroLin.Tech.BL.Dashboards
{
    /// <summary>Rows of a portlet: one page of what ReadData reads for the filter and structure.</summary>
    public abstract class BasePortletDataLoader<TFilterEntity, TDto, TEntityStructure> : IBaseDataLoader<TFilterEntity, TDto, TEntityStructure>
    {
        protected BasePortletDataLoader(ISessionHelper ses) { _ses = ses; }

        protected readonly ISessionHelper _ses;

        /// <summary>
        /// Subclasses read one page of DTOs and report the total through count; through GetRows,
        /// page is always at least 1.
        /// </summary>
        protected abstract IReadOnlyCollection<TDto> ReadData(TFilterEntity filter, TEntityStructure structure,
            IReadOnlyCollection<Expression<Func<TDto, object>>> requiredFields, int page, int pageSize, out long count);

        /// <summary>
        /// Page 0 or any negative page is read as page 1; pageSize passes through unchanged and
        /// count comes straight from ReadData.
        /// </summary>
        public virtual IReadOnlyCollection<TDto> GetRows(TFilterEntity filter, TEntityStructure structure,
            IReadOnlyCollection<Expression<Func<TDto, object>>> requiredFields, int page, int pageSize, out long count) =>
            ReadData(filter, structure, requiredFields, page < 1 ? 1 : page, pageSize, out count);
    }
}
