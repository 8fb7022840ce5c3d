/*
 * Creates a currency rate service for given currency settings.
 */
namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface ICurrencyRateServiceFactory
    {
        ICurrencyRateService Create(CurrencySettings settings);
    }
}
