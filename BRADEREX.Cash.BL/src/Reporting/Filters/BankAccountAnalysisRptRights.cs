using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Setup;

#region [ using directives ]

using MiroLin.Tools;

#endregion[ using directives ]

namespace BRADEREX.Cash.BL.Reporting.Filters
{
    /// <summary>
    ///   Represents the rights for the <see cref="BankAccountAnalysisRpt" />.
    /// </summary>
    [ClassId("C96FAA89-E726-438A-A883-54933C657A08")]
    public class BankAccountAnalysisRptRights : BaseReportRights<BankAccountAnalysisRptFilter>
    {
        /// <summary>
        ///     The display name of the rights node.
        /// </summary>
        public override string NodeName
        {
            // The rights tree shows the same localized title as the report, so both follow the
            // same resource entry.
            get { return SR.Report_BankAccountAnalysisTitle; }
        }
    }

    /// <summary>
    ///   Provides the rights for the <see cref="BankAccountAnalysisRptFilter"/>.
    /// </summary>
    public class BankAccountAnalysisRptFilterRightDef : EntityProjectionSettingsRepositoryFltDef<BankAccountAnalysisRptFilter, BankAccountAnalysisFilterRepository, BankAccountAnalysisRptRights>
    {
    }
}
