/*
 * Declares a lookup of the conversion unit for two currencies, given a quotation place, a
 * reference currency and a date.
 */
using System;

using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL.CurrencyRateBL
{
	public interface ICurrencyRateConversionFinder
	{
		CurrencyRateConversionUnit GetConversionCurrencyUnit(QuotationPlace quotationPlace, Currency currencyFrom, Currency currencyTo, Currency refCurrency, DateTime transactionDate);
	}

}
