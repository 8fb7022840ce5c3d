/*
 * Read-only set of contract amounts for one analysis, filled by the five-argument constructor; the
 * parameterless constructor leaves every amount at zero.
 */
using System;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class BankContractIndicators
    {
        public decimal AuthorizationLimit { get; }

        private decimal _highestOverdraftAllowance;
        public decimal HighestOverdraftAllowance
        {
            // The allowance is stored as an absolute value and, on read, capped at the absolute
            // fee: allowance -500 with fee 200 reads 200, and allowance 100 with fee -300 reads
            // 100. Because the cap is applied on read, the order of assignments in the constructor
            // doesn't matter. With a fee of zero the allowance always reads zero.
            get => _highestOverdraftAllowance < Math.Abs(HighestOverdraftFee) ? _highestOverdraftAllowance : Math.Abs(HighestOverdraftFee);
            set => _highestOverdraftAllowance = Math.Abs(value);
        }

        public decimal HighestOverdraftFee { get; }

        public decimal AccountManagementFee { get; }

        public decimal NotUsedFee { get; }

        public BankContractIndicators()
        {
        }

        public BankContractIndicators(decimal authorizationLimit,
            decimal highestOverdraftAllowance,
            decimal highestOverdraftFeeHof,
            decimal accountManagementFee,
            decimal notUsedFee)
        {
            AuthorizationLimit = authorizationLimit;
            HighestOverdraftAllowance = highestOverdraftAllowance;
            HighestOverdraftFee = highestOverdraftFeeHof;
            AccountManagementFee = accountManagementFee;
            NotUsedFee = notUsedFee;

        }
    }
}
