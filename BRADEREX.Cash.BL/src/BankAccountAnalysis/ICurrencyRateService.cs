/*
 * Gives exchange rates between a currency and the report currency in either direction, or between
 * any two currencies.
 */
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface ICurrencyRateService
    {
        decimal GetToReportCurrencyRate(Currency currencyFrom);

        decimal GetFromReportCurrencyRate(Currency currencyTo);

        decimal GetCurrencyRate(Currency currencyFrom, Currency currencyTo);
    }
}
