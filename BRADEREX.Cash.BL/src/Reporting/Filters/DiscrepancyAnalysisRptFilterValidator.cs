/*
 * Validates the discrepancy analysis report filter. CashFlowStatuses must be non-null and
 * non-empty. The report dates must also pass the initial-balance date check for the selected
 * accounts.
 */
using System.Linq;
using MiroLin.Tech.BL.Reporting;
using MiroLin.BL.Validation;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using BRADEREX.Cash.BL.Data;
using NHibernate.Validator.Cfg.Loquacious;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Reporting.Filters
{
	/// <summary>
    /// Represents Discrepancy analysis report filter validator.
    /// </summary>
    public class DiscrepancyAnalysisRptFilterValidator : IntervalDateReportFilterValidator<DiscrepancyAnalysisRptFilter, Account2Cash, DiscrepancyAnalysisRptRights>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscrepancyAnalysisRptFilterValidator" /> class.
        /// </summary>
        public DiscrepancyAnalysisRptFilterValidator()
        {
            Define(x => x.CashFlowStatuses).NotNullableAndNotEmpty();
            ValidateInstance.ByForBusinessLogicOnly((DiscrepancyAnalysisRptFilter filter, IConstraintValidatorContext validationContext) =>
            {
                var balanceRepo = IocContainer.Get<IAccountCfBalanceRepository>();
                // Unlike the bank account analysis validator, this rule always uses the
                // single-account helper over filter.Accounts. It passes false to
                // GetInitialBalanceDate.
                return ReportDateValidatorHelper.IsDateMoreThanInitBalDate(filter.Accounts.Select(x => x.Master), filter, validationContext, id => balanceRepo.GetInitialBalanceDate(id, false));
            });
		}

	}
}
