using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>Steps a statistics period is cut into.</summary>
    public enum DateStep : byte
    {
        Day = 0,
        Week = 1,
        TenDays = 2,
        TwoWeeks = 3,
        Month = 4,
        Quarter = 5,
        SixMonths = 6,
        Year = 7
    }

    /// <summary>Saved filter of a reconciliation statistics portlet: the accounts and the date range (kept as the text the form posts) with its date kind.</summary>
    public abstract class RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer> : BasePortletFilter<TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        protected RcnStatsFilterBase(string entityPathSuffix, Type masterEntity) : base(entityPathSuffix, masterEntity) { }

        public virtual ISet<TAccount> Accounts { get; set; } = new HashSet<TAccount>();
        public virtual TRcnFilterType DateFilterType { get; set; }
        public virtual string DateFrom { get; set; }
        public virtual string DateTo { get; set; }
    }

    /// <summary>Statistics by date: adds the users whose work is counted and the step of the periods.</summary>
    public abstract class RcnStatsByDateFilterBase<TAccount, TRcnFilterType, TFRContainer> : RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        protected RcnStatsByDateFilterBase(string entityPathSuffix, Type masterEntity) : base(entityPathSuffix, masterEntity) { }

        public virtual ISet<User> Users { get; set; } = new HashSet<User>();
        public virtual DateStep DateStep { get; set; }
    }

    /// <summary>Result statistics: adds the rules and processes the results come from and the period.</summary>
    public abstract class RcnResultStatsFilterBase<TAccount, TRule, TPrm, TElement, TProcess, TProc2Rule, TRcnFilterType, TFRContainer>
        : RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRule : RcnRuleBase<TRule, TPrm, TElement, TProcess, TProc2Rule>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TElement : RcnRuleElementBase<TRule>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        protected RcnResultStatsFilterBase(string entityPathSuffix, Type masterEntity) : base(entityPathSuffix, masterEntity) { }

        public virtual ISet<TRule> Rules { get; set; } = new HashSet<TRule>();
        public virtual ISet<TProcess> Processes { get; set; } = new HashSet<TProcess>();
        public virtual RcnStatsPeriod Period { get; set; }
    }
}
