/*
 * Defines byte-backed options for picking rates, average or ask/bid and last entered or end date.
 * It also declares a provider with two GetRate overloads: one returns a decimal rate to a currency
 * for a direction, the other a CurrencyRate from a currency.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Data.CPW
{
    public enum RateTypeOptions : byte
    {
        [Display(Name = "Average", ResourceType = typeof(SR))]
        Average = 0,
        [Display(Name = "AskBid", ResourceType = typeof(SR))]
        AskBid= 1
    }

    public enum RateDateOptions : byte
    {
        [Display(Name = "LastEntered", ResourceType = typeof(SR))]
        LastEntered= 0,
        [Display(Name = "EndDate", ResourceType = typeof(SR))]
        EndDate=1
    }

    public interface ICurrencyRateProvider
	{
        decimal GetRate(Currency currencyTo, TrxDirection direction);
        CurrencyRate GetRate(Currency currencyFrom);
	}
}
