/*
 * Converts amounts relative to one fixed currency at a given quotation place, reference currency
 * and date. Lookups go through ICurrencyRateBL resolved from the IoC container. GetRate(Currency,
 * TrxDirection) picks bid or ask toward a target currency. GetRate(Currency) caches a swapped rate
 * per source currency id. Both fall back to a rate of 1 when no lookup is possible.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.CurrencyRateBL;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.CPW
{
	public class CashCurrencyRateProvider : ICurrencyRateProvider
	{
		protected readonly QuotationPlace _qp;
		protected readonly Currency _refCurrency;
		protected readonly Currency _currency;
		protected readonly DateTime _date;

		/// <summary>
		/// Filled only by GetRate(Currency), keyed by currency Id.
		/// </summary>
		protected readonly Dictionary<string, CurrencyRate> _rates = new Dictionary<string, CurrencyRate>();

		public CashCurrencyRateProvider(QuotationPlace qp, Currency refCurrency, Currency currency, DateTime date)
		{
			this._qp = qp;
			this._refCurrency = refCurrency;
			this._currency = currency;
			this._date = date;
		}

		protected CurrencyRate FindRate(Currency currencyFrom, Currency currencyTo)
		{
			// Yields null without a lookup when any setting is missing, the date is default,
			// either currency is null, or both currencies share an Id.
			return _qp != null && _currency != null && _refCurrency != null && _date != default(DateTime) &&
			       currencyFrom != null && currencyTo != null && currencyFrom.Id != currencyTo.Id
				? IocContainer.Get<ICurrencyRateBL>().GetRate(this._qp, currencyFrom, currencyTo, this._refCurrency, this._date)
				: null;
		}

		public decimal GetRate(Currency currencyTo, TrxDirection direction)
		{
			var record = FindRate(this._currency, currencyTo);

			// Debit takes Bid and any other direction takes Ask; without a rate the factor is 1.
			return record != null
				? direction == TrxDirection.Debit ? record.Bid : record.Ask
				: 1.000000m;
		}

		public CurrencyRate GetRate(Currency currencyFrom)
		{
			if (currencyFrom == null) throw new ArgumentNullException(nameof(currencyFrom));

			if (this._rates.ContainsKey(currencyFrom.Id))
				return this._rates[currencyFrom.Id];

			var record = FindRate(currencyFrom, this._currency);

			// Ask and Bid are swapped from the looked-up rate. The fallback sets only Ask and Bid,
			// both 1.
			var result = record != null
				? new CurrencyRate {Ask = record.Bid, Bid = record.Ask, Avg = record.Avg}
				: new CurrencyRate {Ask = 1.000000m, Bid = 1.000000m};

			// Cached, so repeated calls for the same currency Id return the same instance without
			// another lookup.
			this._rates.Add(currencyFrom.Id, result);

			return this._rates[currencyFrom.Id];
		}
	}
}
