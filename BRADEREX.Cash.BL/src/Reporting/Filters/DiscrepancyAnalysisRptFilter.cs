using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Reporting;
using MiroLin.BL.EntityUsage; using BRADEREX.Cash.BL.Modularity; using ReportCategoryCash = BRADEREX.Cash.BL.Modularity.ReportCategoryCash;
using MiroLin.Tech.BL.EntityProjectionSettings;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Validator.Cfg.Loquacious;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data;
using NHibernate.Validator.Engine;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Reporting.Filters
{
	/// <summary>
    /// Represents Discrepancy analysis report filter.
	/// </summary>
    [ClassId("DEE83498-2985-46B7-86BB-1ECA9E87726A")]
    [DisplayEntityNameAttribute(nameof(SR.Report_DiscrepancyAnalysisTitle), typeof(SR))]
    [DisplayResource(typeof(SR))]
	[EntityCategory(typeof(ReportCategoryCash))]
    public class DiscrepancyAnalysisRptFilter : IntervalDateReportFilter<Account2Cash, DiscrepancyAnalysisRptRights>
	{
        /// <summary>
        /// Gets or sets the bank balance type.
        /// </summary>
        /// <value>The bank balance type.</value>
        [Display(Name = nameof(SR.Report_BankBalance), ResourceType = typeof(SR))]
        public virtual BankBalanceProvider BankBalanceProvider { get; set; }

        /// <summary>
        /// Gets or sets the cash balance type.
        /// </summary>
        /// <value>The cash balance type.</value>
        [Display(Name = nameof(SR.Report_CashBalance), ResourceType = typeof(SR))]
        public virtual CashBalanceType CashBalanceType { get; set; }

        /// <summary>
        /// Gets or sets the cash flow statuses (Under Review, Reviewed, Reconciled).
        /// </summary>
        /// <value>The cash flow statuses.</value>
        [Display(Name = nameof(SR.Report_CashFlowStatus), ResourceType = typeof(SR))]
        public virtual ISet<CashFlowStatus> CashFlowStatuses { get; set; } = new HashSet<CashFlowStatus> { CashFlowStatus.Original, CashFlowStatus.Confirmed, CashFlowStatus.Actual };

    }

    /// <summary>
    /// Represents Discrepancy analysis report filter maping.
    /// </summary>
    public class DiscrepancyAnalysisRptFilterNhibMap : IntervalDateReportFilterNhibMap<DiscrepancyAnalysisRptFilter, Account2Cash, DiscrepancyAnalysisRptRights>
    {
        /// <summary>
        /// Base table name; the status collection table below is built from it, so renaming this
        /// also renames that table.
        /// </summary>
        public const string TABLE_NAME = "RPT_DA_F";
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscrepancyAnalysisRptFilterNhibMap" /> class.
        /// </summary>
        public DiscrepancyAnalysisRptFilterNhibMap()
			: base(TABLE_NAME)
		{
            // The status set is kept in its own child table named after the filter table, for
            // example RPT_DA_F_CFST.
            this.TableName(x => x.CashFlowStatuses, $"{TABLE_NAME}_CFST");

        }
    }

    /// <summary>
    /// Represents Discrepancy analysis report rights.
    /// </summary>
    [ClassId("9A9D99BE-FCDB-4C58-B8B7-D13F9ED7C757")]
    public class DiscrepancyAnalysisRptRights : BaseReportRights<DiscrepancyAnalysisRptFilter>
    {
        /// <summary>
        /// The rights node shows under the same title as the report itself.
        /// </summary>
        public override string NodeName => SR.Report_DiscrepancyAnalysisTitle;
    }

}
