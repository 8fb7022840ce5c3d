/*
 * Models the bank account analysis report and the filter list used to run it. Each
 * BankAccountAnalysisDTO holds one account's identity, a list of dated StatementDTO rows and a
 * list of CommissionResultDTO rows, plus the report's totals, averages and fees. The two
 * configurators set six decimal places on the rate members. The filter index model defines which
 * filter columns are shown and how the filter list is sorted.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models.BankAccountAnalysis
{
    /// <summary>
    /// Bank account balance, capitalized balance, applied rate and calculation
    /// for the specified date.
    /// </summary>
    public class StatementDTO
    {
        /// <summary>
        /// Date when balance is recorded.
        /// </summary>
        public DateTime BalanceDate { get; set; }
        public decimal Balance { get; set; }
        public decimal CapitalizedBalance { get; set; }
        public decimal AppliedRate { get; set; }
        /// <summary>
        /// Debit and credit interest are nullable, so a row can have no interest amount on either
        /// side, unlike the balances and rate, which always hold a value.
        /// </summary>
        public decimal? DebitInterest { get; set; }
        public decimal? CreditInterest { get; set; }
    }

    /// <summary>
    /// Commissions associated with the account and their circulation basis.
    /// </summary>
    public class CommissionResultDTO
    {
        public string CommissionCode { get; set; }
        /// <summary>
        /// Value and Basis are strings, so the commission amount and its basis are kept as text
        /// rather than as numbers.
        /// </summary>
        public string Value { get; set; }
        public string Basis { get; set; }
    }
    
    /// <summary>
    /// A final summary of all the transactions in the bank account.
    /// </summary>
    /// <remarks>
    /// This contains the bank account details, balance statements, commissions
    /// and the final summary.
    /// </remarks>
    public class BankAccountAnalysisDTO
    {
        public string EntityId { get; set; }
        public string EntityName { get; set; }
        /// <summary>
        /// IsCapitalized is a string, not a bool, so its value is text rather than a true or false
        /// flag.
        /// </summary>
        public string IsCapitalized { get; set; }
        public IList<StatementDTO> Details { get; set; }
        public IList<CommissionResultDTO> Commissions { get; set; }
        public decimal CommissionsSum { get; set; }
        public decimal AuthorizationLimit { get; set; }
        public decimal HighestOverdraftAllowance { get; set; }
        public decimal HighestOverdraftFee { get; set; }
        public decimal AccountManagementFee { get; set; }
        public decimal NotUsedFee { get; set; }
        public decimal TotalDebitInterest { get; set; }
        public decimal TotalCreditInterest { get; set; }
        public decimal AverageOverdraftRate { get; set; }
        public decimal AverageCreditRate { get; set; }
        public decimal AverageBalance { get; set; }
        public decimal TotalDebitAmount { get; set; }
        public decimal TotalCreditAmount { get; set; }
        public decimal HighestOverdraft { get; set; }
        /// <summary>
        /// These three amounts are nullable, so a summary can leave them empty while the other
        /// totals always hold a number.
        /// </summary>
        public decimal? ReworkingAmount { get; set; }
        public decimal? ReworkingAnticipationAmount { get; set; }
        public decimal? AnticipationAmount { get; set; }
        public decimal TotalBankAccountAnalysis { get; set; }
    }

    /// <summary>
    /// The configurator for <see cref="BankAccountAnalysisDTO"/>.
    /// </summary>
    public class BankAccountAnalysisDTOConfigurator
        : EntityConfiguration<BankAccountAnalysisDTO>
    {
        /// <inheritdoc/>
        protected override void Initialize()
        {
            // The base configuration runs first; the Define calls below then adjust only the two
            // average rate members.
            base.Initialize();

            // Rates get six decimal places; the other decimal members here keep whatever precision
            // the base configuration sets.
            Define(e => e.AverageOverdraftRate)
                .SetDecimals(6);

            Define(e => e.AverageCreditRate)
                .SetDecimals(6);
        }
    }

    /// <summary>
    /// The configurator for <see cref="StatementDTO"/>.
    /// </summary>
    public class StatementDTOConfigurator
        : EntityConfiguration<StatementDTO>
    {
        /// <inheritdoc/>
        protected override void Initialize()
        {
            base.Initialize();

            // Only AppliedRate gets six decimal places; Balance, CapitalizedBalance and the
            // interest amounts are left to the base configuration.
            Define(e => e.AppliedRate)
                .SetDecimals(6);
        }
    }

    /// <summary>
    /// The read-only list of report filters is keyed by long; construction only passes its
    /// arguments to the base model.
    /// </summary>
    public class BankAccountAnalysisFilterIndexModel
    : BaseReadOnlyModel<BankAccountAnalysisRptFilter, long>
    {
        public BankAccountAnalysisFilterIndexModel(
            string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view fails at once with ArgumentNullException instead of failing later inside
            // AddColumn.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Shows the filter's Code and IsDefault as columns, then sorts the list by Code in
            // ascending order.
            parametersView.AddColumn<BankAccountAnalysisRptFilter, long>(entity => entity.Code);
            parametersView.AddColumn<BankAccountAnalysisRptFilter, long>(entity => entity.IsDefault);
            parametersView.AddSorting<BankAccountAnalysisRptFilter, long>(entity => entity.Code, OrderDirection.Asc);
        }
    }


}
