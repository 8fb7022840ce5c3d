using System;

namespace BRADEREX.GeneralSetup.BL.CurrencyRateBL
{
	/// <summary>
	/// Реализация получения и конвертации курсов валют
	/// </summary>
	public class CurrencyRateBL: ICurrencyRateBL
	{
		private readonly ICurrencyRateConversionFinder _conversionFinder;
		private readonly ICurrencyRateCalculator _currencyCalculator;

		public CurrencyRateBL(ICurrencyRateConversionFinder finder, ICurrencyRateCalculator calculator)
		{
			this._conversionFinder = finder;
			this._currencyCalculator = calculator;
		}

		/// <summary>
		/// Возвращает курс конвертации с учетом прямого и перекрестного методов
		/// </summary>
		/// <param name="quotationPlace">Место котировки(МБ/КБ)</param>
		/// <param name="currencyFrom">Валюта, из которой конвертируем</param>
		/// <param name="currencyTo">Валюта, в которую конвертируем</param>
		/// <param name="refCurrency">Опорная валюта</param>
		/// <param name="transactionDate">Дата транзакции</param>
		/// <returns>Курс конвертации</returns>
		public CurrencyRate GetRate(QuotationPlace quotationPlace, Currency currencyFrom, Currency currencyTo, Currency refCurrency, DateTime transactionDate)
		{
			// A null unit means no usable rate was found, so callers get null instead of an
			// exception.
			var unit = _conversionFinder.GetConversionCurrencyUnit(quotationPlace, currencyFrom, currencyTo, refCurrency, transactionDate);
			if (unit == null)
			{
				return null;
			}
			return _currencyCalculator.ConvertRate(unit, currencyFrom, currencyTo);
		}

		public CurrencyConversionResult GetConversionResult(QuotationPlace quotationPlace, Currency currencyFrom, Currency currencyTo,
			Currency refCurrency, DateTime transactionDate)
		{
			// Same lookup as GetRate, but the direct rate found in the unit is also returned so it
			// can be shown beside the computed one.
			var unit = _conversionFinder.GetConversionCurrencyUnit(quotationPlace, currencyFrom, currencyTo, refCurrency, transactionDate);
			if (unit == null)
			{
				return null;
			}
			var calculatedRate = _currencyCalculator.ConvertRate(unit, currencyFrom, currencyTo);
			// unit.DirectCurrencyRate stays null when the rate came from the two cross rates.
			return new CurrencyConversionResult(calculatedRate, unit.DirectCurrencyRate);
		}
	}
}
