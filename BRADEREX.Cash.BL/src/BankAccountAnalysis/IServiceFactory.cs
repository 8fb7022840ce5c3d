/*
 * Generic factory that creates a service bound to a currency rate service.
 */
namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IServiceFactory<TService>
    {
        TService Create(ICurrencyRateService currencyRateService);
    }
}
