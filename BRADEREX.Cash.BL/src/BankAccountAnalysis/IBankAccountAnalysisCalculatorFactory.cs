/*
 * Creates a bank account analysis calculator for given currency settings.
 */
namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IBankAccountAnalysisCalculatorFactory
    {
        IBankAccountAnalysisCalculator Create(CurrencySettings settings);
    }
}
