/*
 * Supplies subreport parameters and detail rows; being covariant, it lets derived detail types
 * substitute for base ones.
 */
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Reporting
{
    public interface ISubreportReportModelHelper<out TDetailTarget>
    {
        ISet<IReportParameter> SubreportParameters { get; set; }

        IReadOnlyCollection<TDetailTarget> GetDetailCollection(); 
    }
}
