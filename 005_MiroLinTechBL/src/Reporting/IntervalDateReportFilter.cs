using System;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>A report over a period whose ends are sliding-date formulas.</summary>
    public abstract class IntervalDateReportFilter<TAccount, TFRContainer> : BaseReportFilter<TAccount, TFRContainer>, IIntervalDateFilter
        where TFRContainer : FunctionalRightsContainer
    {
        public virtual string FromDateFormula { get; set; }
        public virtual string ToDateFormula { get; set; }
        [SkipPropertyInMapping]
        public virtual DateTime FromDate => string.IsNullOrEmpty(FromDateFormula) ? default(DateTime) : SlidingDateCalculator.CalculateDate(FromDateFormula);
        [SkipPropertyInMapping]
        public virtual DateTime ToDate => string.IsNullOrEmpty(ToDateFormula) ? default(DateTime) : SlidingDateCalculator.CalculateDate(ToDateFormula);
    }
}
