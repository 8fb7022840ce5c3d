using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.BL.Reporting.Filters
{
    /// <summary>
    /// Represents Bank Account Analysis report filter tree comparer.
    /// </summary>
    public class BankAccountAnalysisRptFilterTreeComparer : BaseEntityFilterParametersTreeComparer<BankAccountAnalysisRptFilter>
    {
    }
}
