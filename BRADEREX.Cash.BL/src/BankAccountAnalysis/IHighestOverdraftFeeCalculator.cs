/*
 * Computes a fee from the highest overdraft, debit interest, authorization limit and rate, with
 * maximum and subject-to-limit options.
 */
namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IHighestOverdraftFeeCalculator
    {
        decimal Calculate(decimal highestOverdraft, decimal debitInterest, decimal authorizationLimit, decimal highestOverdraftRate, bool maximum, decimal maximumPersentage, bool subjectToLimit);
    }
}
