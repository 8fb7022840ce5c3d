using System;
using System.Collections.Generic;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>Saved filter of a report: the accounts it covers and the format it is printed to; private-profile rights come from TFRContainer.</summary>
    public abstract class BaseReportFilter<TAccount, TFRContainer> : BaseEntityFilterParameters, IOutputFormat
        where TFRContainer : FunctionalRightsContainer
    {
        public virtual ISet<TAccount> Accounts { get; set; } = new HashSet<TAccount>();
        public virtual OutputFormat OutputFormat { get; set; }

        public override FunctionalRightsContainer GetRightContainerForPrivateProfile() => FunctionalRightsContainer.GeInstByType<TFRContainer>();
    }

    /// <summary>A report at one date, given as a sliding-date formula.</summary>
    public abstract class SingleDateReportFilter<TAccount, TFRContainer> : BaseReportFilter<TAccount, TFRContainer>
        where TFRContainer : FunctionalRightsContainer
    {
        public virtual string ReportDateFormula { get; set; }

        /// <summary>The date the formula gives today; default(DateTime) without a formula.</summary>
        public virtual DateTime ReportDate => string.IsNullOrEmpty(ReportDateFormula) ? default(DateTime) : SlidingDateCalculator.CalculateDate(ReportDateFormula);
    }

    /// <summary>A report over a period whose ends are sliding-date formulas.</summary>
    public abstract class IntervalDateReportFilter<TAccount, TFRContainer> : BaseReportFilter<TAccount, TFRContainer>, IIntervalDateFilter
        where TFRContainer : FunctionalRightsContainer
    {
        public virtual string FromDateFormula { get; set; }
        public virtual string ToDateFormula { get; set; }
        public virtual DateTime FromDate => string.IsNullOrEmpty(FromDateFormula) ? default(DateTime) : SlidingDateCalculator.CalculateDate(FromDateFormula);
        public virtual DateTime ToDate => string.IsNullOrEmpty(ToDateFormula) ? default(DateTime) : SlidingDateCalculator.CalculateDate(ToDateFormula);
    }
}
