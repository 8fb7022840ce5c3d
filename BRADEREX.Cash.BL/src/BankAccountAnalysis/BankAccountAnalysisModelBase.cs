/*
 * Holds the statements, balance settings, contract indicators, commissions and reworking of one
 * analysis result and exposes figures read from them. Indicator figures pass through from the
 * contract indicators, interest, rate, balance and date figures are asked of Statements on each
 * read, and the reworking amounts pass through from Reworking. GetTotalBankAccountAnalysis folds
 * these into one net amount, while each subclass decides how detailed statements are built.
 */
using MiroLin.Tools;
using Castle.Core.Internal;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    /// <summary>
    /// Shared figures for single and totalised analyses; the constructor requires non-empty
    /// statements and non-null settings, indicators, commissions and reworking.
    /// </summary>
    public abstract class BankAccountAnalysisModelBase
    {
        /// <summary>
        /// Reworking and Indicators are protected, so outside code reaches them only through the
        /// read-only properties below.
        /// </summary>
        protected Reworking Reworking { get; }

        protected BankContractIndicators Indicators { get; }

        public BalanceSettings BalanceSettings { get; }

        public Statements Statements { get; }

        public IReadOnlyList<CommissionResult> Commissions { get; }

        public decimal AuthorizationLimit => Indicators.AuthorizationLimit;

        public decimal HighestOverdraftAllowance => Indicators.HighestOverdraftAllowance;

        public decimal HighestOverdraftFee => Indicators.HighestOverdraftFee;

        public decimal AccountManagementFee => Indicators.AccountManagementFee;

        public decimal NotUsedFee => Indicators.NotUsedFee;

        /// <summary>
        /// These delegate to Statements on every read rather than storing a value when the model is
        /// built.
        /// </summary>
        public decimal TotalDebitInterest => Statements.GetTotalDebitInterest();

        public decimal TotalCreditInterest => Statements.GetTotalCreditInterest();

        public decimal AverageOverdraftRate => Statements.GetAverageOverdraftRate();

        public decimal AverageCreditRate => Statements.GetAverageCreditRate();

        public decimal AverageBalance => Statements.GetAverageBalance();

        public decimal TotalDebitAmount => Statements.GetTotalDebitAmount();

        public decimal TotalCreditAmount => Statements.GetTotalCreditAmount();

        public decimal HighestOverdraft => Statements.GetHighestOverdraft();

        public DateTime AnalysisStartDate => Statements.StartDate;

        public DateTime AnalysisEndDate => Statements.EndDate;

        public bool IsCapitalized => Statements.IsCapitalized;

        /// <summary>
        /// These stay nullable so a reworking step that did not run can be told apart from one that
        /// produced zero.
        /// </summary>
        public decimal? ReworkingAmount => Reworking.ReworkingAmount;

        public decimal? ReworkingAnticipationAmount => Reworking.ReworkingAnticipationAmount;

        public decimal? AnticipationAmount => Reworking.AnticipationAmount;

        protected BankAccountAnalysisModelBase(Statements statements,
            BalanceSettings balSettings,
            BankContractIndicators indicators,
            IReadOnlyList<CommissionResult> commissions,
            Reworking reworking)
        {
            // An empty statements collection is refused with the same exception as null.
            if (statements.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(statements));
            }

            // The checks run in this order after the statements check, so with several null
            // arguments the exception names the first one met here.
            BalanceSettings = balSettings ?? throw new ArgumentNullException(nameof(balSettings));
            Commissions = commissions ?? throw new ArgumentNullException(nameof(commissions));
            Indicators = indicators ?? throw new ArgumentNullException(nameof(indicators));
            Reworking = reworking ?? throw new ArgumentNullException(nameof(reworking));
            Statements = statements;
        }

        /// <summary>
        /// Each subclass chooses which entities are handed to the converter together with the
        /// statements.
        /// </summary>
        public abstract IList<DetailedStatement> GetDetailedStatements(IDetailStatementsConverter converter);

        /// <summary>
        /// Net result: credit interest and overdraft allowance add, while debit interest, fees and
        /// commissions subtract. Math.Abs makes the sign of stored fees irrelevant. Null reworking
        /// amounts count as zero.
        /// </summary>
        public decimal GetTotalBankAccountAnalysis()
        {
            // Credit interest and the commission sum are used with their own sign, unlike the Abs
            // values. Example: credit 100, debit -30, overdraft fee 5, allowance 10, not-used fee
            // 2, commissions 8, management fee 4, reworking 15, the other two null: 100 - 30 - 5 +
            // 10 - 2 - 8 - 4 + 15 = 76.
            var totalCreditInterest = TotalCreditInterest;
            var totalDebitInterest = Math.Abs(TotalDebitInterest);
            var highestOverdraftFee = Math.Abs(HighestOverdraftFee);
            var highestOverdraftAllowance = Math.Abs(HighestOverdraftAllowance);
            var accountManagaementFee = Math.Abs(AccountManagementFee);
            var notUsedLimitFee = Math.Abs(NotUsedFee);
            var commissionsSum = CommissionsQueries.GetSum(Commissions);
            var reworkingValue = ReworkingAmount ?? default(decimal);
            var reworkingAnticipationValue = ReworkingAnticipationAmount ?? default(decimal);
            var anticipationValue = AnticipationAmount ?? default(decimal);

            return totalCreditInterest - totalDebitInterest - highestOverdraftFee + highestOverdraftAllowance - notUsedLimitFee - commissionsSum - accountManagaementFee
                + reworkingValue + reworkingAnticipationValue + anticipationValue;
        }

        /// <summary>
        /// The accrued view comes straight from Statements.
        /// </summary>
        public IList<AccruedStatement> GetAccruedStatements()
        {
            return this.Statements.GetAccruedStatements();
        }
    }
}
