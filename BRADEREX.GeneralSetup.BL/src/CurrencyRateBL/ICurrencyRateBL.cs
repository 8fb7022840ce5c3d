/*
 * Declares a service that takes a quotation place, source and target currencies, a reference
 * currency and a transaction date, and returns either a rate or a conversion result.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.GeneralSetup.BL.CurrencyRateBL
{
	public interface ICurrencyRateBL
	{
		CurrencyRate GetRate(QuotationPlace quotationPlace, Currency currencyFrom, Currency currencyTo,
			Currency refCurrency, DateTime transactionDate);

		CurrencyConversionResult GetConversionResult(QuotationPlace quotationPlace,
			Currency currencyFrom, Currency currencyTo,
			Currency refCurrency, DateTime transactionDate);

	}
}
