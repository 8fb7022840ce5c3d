/*
 * Computes a fee as a percentage of the absolute highest overdraft, or only of its excess over the
 * authorization limit when subjectToLimit is set, optionally capped at a percentage of the
 * absolute debit interest.
 */
using System;
using Castle.Core;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    [Transient]
    public class HighestOverdraftFeeCalculator : IHighestOverdraftFeeCalculator
    {
        public decimal Calculate(decimal highestOverdraft, decimal debitInterest, decimal authorizationLimit, decimal highestOverdraftRate,
            bool maximum, decimal maximumPersentage, bool subjectToLimit)
        {
            //Max. Commitment Fee = abs(Highest Overdraft O/S Balance in current month - Authorized LIMIT) * commitment rate
            decimal result;
            if (subjectToLimit)
            {
                if (Math.Abs(highestOverdraft) <= authorizationLimit)
                {
                    return decimal.Zero;
                }
                // Example: an overdraft of -15000 with limit 10000 and rate 2 gives 5000 * 2 / 100
                // = 100. An overdraft within the limit returns zero before any cap is applied.
                result = (Math.Abs(highestOverdraft) - authorizationLimit) * highestOverdraftRate / 100;
            }
            else
            {
                result = Math.Abs(highestOverdraft) * highestOverdraftRate / 100;
            }

            if (!maximum)
            {
                return result;
            }

            // With debit interest 300 and maximumPersentage 25 the cap is 75, so a fee of 100
            // becomes 75.
            decimal bound = Math.Abs(debitInterest) * maximumPersentage / 100;
            if (result >= bound)
            {
                result = bound;
            }

            return result;
        }
    }
}
