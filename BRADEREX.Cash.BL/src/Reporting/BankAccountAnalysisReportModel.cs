/*
 * A data-only report model that extends ReportModelMaster and has no logic of its own. Its
 * properties fall into groups: the query parameters, one row of per-date values, totals, optional
 * sub-period totals and commission details. Whatever builds the report fills these properties, and
 * the layout reads them.
 */
using MiroLin.Tech.BL.Reporting;
using System;

namespace BRADEREX.Cash.BL.Reporting
{
    public class BankAccountAnalysisReportModel : ReportModelMaster
    {
        /// <summary>
        /// The report's identifier string, stored as a constant so every reference to this report
        /// uses the same text.
        /// </summary>
        public const string REPORT_BANK_ACCOUNT_ANALYSIS = "BankAccountAnalysisReport";

        public string EntityName { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string BalancesCalculationType { get; set; }
        public string AvailableBalancesType { get; set; }
        public bool IsCapitalized { get; set; }

        /// <summary>
        /// These are the values for one dated line. Each value is paired with a Show flag, so a
        /// value and whether it is displayed are set separately.
        /// </summary>
        public DateTime Date { get; set; }
        public int NumberOfDays { get; set; }
        public decimal CashFlowAmount { get; set; }
        public bool ShowCashFlowAmount { get; set; }
        public decimal Balance { get; set; }
        public bool ShowBalance { get; set; }
        public decimal CapitalizedBalance { get; set; }
        public bool ShowCapitalizedBalance { get; set; }
        public decimal AppliedRate { get; set; }
        public bool ShowAppliedRate { get; set; }
        public decimal DebitInterest { get; set; }
        public bool ShowDebitInterest { get; set; }
        public decimal CreditInterest { get; set; }
        public bool ShowCreditInterest { get; set; }

        /// <summary>
        /// Summary figures sit beside the per-line values on the same object rather than on a
        /// separate totals type.
        /// </summary>
        public decimal TotalDebitInterest { get; set; }
        public decimal TotalCreditInterest { get; set; }
        public decimal AverageOverdraftRate { get; set; }
        public decimal AverageCreditRate { get; set; }
        public decimal AverageBalance { get; set; }
        public decimal TotalDebitAmount { get; set; }
        public decimal TotalCreditAmount { get; set; }
        public decimal AuthorizationLimit { get; set; }
        public decimal HighestOverdraft { get; set; }
        public decimal NotUsedFee { get; set; }
        public decimal HighestOverdraftFee { get; set; }
        public decimal HighestOverdraftAllowance { get; set; }
        public decimal AccountManagementFee { get; set; }
        /// <summary>
        /// These three amounts are strings, unlike the decimal totals around them, so any number
        /// formatting has to be applied before they are assigned.
        /// </summary>
        public string ReworkingAmount { get; set; }
        public string ReworkingAnticipationAmount { get; set; }
        public string AnticipationAmount { get; set; }
        public decimal TotalBankAccountAnalysis { get; set; }

        /// <summary>
        /// The SubPeriod values repeat the main totals for a second range, and IsSubPeriodExist
        /// flags whether that range is present. Its bounds are strings, not DateTime.
        /// </summary>
        public bool IsSubPeriodExist { get; set; }
        public string SubPeriodFromDate { get; set; }
        public string SubPeriodToDate { get; set; }
        public decimal SubPeriodTotalDebitInterest { get; set; }
        public decimal SubPeriodTotalCreditInterest { get; set; }
        public decimal SubPeriodAverageOverdraftRate { get; set; }
        public decimal SubPeriodAverageCreditRate { get; set; }
        public decimal SubPeriodAverageBalance { get; set; }
        public decimal SubPeriodAuthorizationLimit { get; set; }
        public decimal SubPeriodHighestOverdraft { get; set; }
        public decimal SubPeriodNotUsedFee { get; set; }
        public decimal SubPeriodHighestOverdraftFee { get; set; }
        public decimal SubPeriodHighestOverdraftAllowance { get; set; }
        public decimal SubPeriodAccountManagementFee { get; set; }

        /// <summary>
        /// ShowCommissions controls the visibility of a single code, value and basis triple.
        /// </summary>
        public bool ShowCommissions { get; set; }
        public string CommissionCode { get; set; }
        public decimal CommissionValue { get; set; }
        public string CommissionBasis { get; set; }
    }
}
