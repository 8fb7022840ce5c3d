/*
 * Declares conversion of a rate conversion unit into a rate between two currencies.
 */
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL.CurrencyRateBL
{
	public interface ICurrencyRateCalculator
	{
		CurrencyRate ConvertRate(CurrencyRateConversionUnit conversionUnit, Currency currencyFrom, Currency currencyTo);
	}
}
