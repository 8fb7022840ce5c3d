/*
 * Converts between currencies for account analysis. CurrencySettings carries the report currency,
 * the reference currency, the quotation place and the transaction date, and rejects null for the
 * first three. The factory binds an ICurrencyRateBL to one settings object, and that gives one
 * CurrencyRateService. The service asks the rate source for the average rate with those settings,
 * falls back to 1 when a rate can't be had, and remembers each currency pair for its lifetime.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.CurrencyRateBL;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class CurrencySettings
    {
        public Currency ReportCurrency { get; }
        public Currency ReferenceCurrency { get; }
        public QuotationPlace QuotationPlace { get; }
        public DateTime TransactionDate { get; }

        public CurrencySettings(Currency currency,
            Currency referenceCurrency,
            QuotationPlace quotationPlace,
            DateTime transactionDate)
        {
            ReportCurrency = currency ?? throw new ArgumentNullException("currency");
            ReferenceCurrency = referenceCurrency ?? throw new ArgumentNullException("referenceCurrency");
            QuotationPlace = quotationPlace ?? throw new ArgumentNullException("quotationPlace");
            TransactionDate = transactionDate;
        }
    }

    public class CurrencyRateServiceFactory: ICurrencyRateServiceFactory
    {
        private readonly ICurrencyRateBL _currencyRateBL;

        public CurrencyRateServiceFactory(ICurrencyRateBL currencyRateBL)
        {
            _currencyRateBL = currencyRateBL;
        }

        public ICurrencyRateService Create(CurrencySettings settings)
        {
            return new CurrencyRateService(_currencyRateBL, settings);
        }
    }

    public class CurrencyRateService : ICurrencyRateService
    {
        public CurrencySettings Settings { get; set; }
        private readonly ICurrencyRateBL _currencyRateBL;
        /// <summary>
        /// Keyed by the (from, to) pair, so A to B and B to A are cached separately. Entries are
        /// never removed, so rates fetched before Settings is replaced are still returned
        /// afterwards.
        /// </summary>
        private readonly Dictionary<Tuple<Currency, Currency>, decimal> _cachedRates;
        private readonly decimal _defaultCurrencyRate = decimal.One;

        public CurrencyRateService(ICurrencyRateBL currencyRateBL, CurrencySettings settings)
        {
            Settings = settings ?? throw new ArgumentNullException("settings");
            _currencyRateBL = currencyRateBL;
            _cachedRates = new Dictionary<Tuple<Currency, Currency>, decimal>();
        }

        public decimal GetToReportCurrencyRate(Currency currencyFrom)
        {
            return GetCurrencyRate(currencyFrom, Settings.ReportCurrency);
        }

        public decimal GetFromReportCurrencyRate(Currency currencyTo)
        {
            return GetCurrencyRate(Settings.ReportCurrency, currencyTo);
        }

        public decimal GetCurrencyRate(Currency currencyFrom, Currency currencyTo)
        {
            var key = Tuple.Create(currencyFrom, currencyTo);

            if (_cachedRates.TryGetValue(key, out var cachedValue))
                return cachedValue;

            decimal rate;
            // Null currencies, missing settings, or equal currencies give a rate of 1 without
            // asking the rate source.
            if (currencyFrom == null || currencyTo == null || Settings == null || currencyTo == currencyFrom)
            {
                rate = _defaultCurrencyRate;
            }
            else
            {
                // Quotation place, reference currency and transaction date all come from the
                // current Settings.
                var currencyRate = _currencyRateBL.GetRate(
                    Settings.QuotationPlace,
                    currencyFrom,
                    currencyTo,
                    Settings.ReferenceCurrency,
                    Settings.TransactionDate);

                // When the rate source returns no rate, or no average, the rate is 1, so a missing
                // quote leaves the amount unchanged.
                rate = currencyRate?.Avg ?? _defaultCurrencyRate;
            }

            // The fallback rate of 1 is cached as well, so a pair that once had no quote keeps
            // returning 1 from this instance.
            _cachedRates.Add(key, rate);

            return rate;
        }
    }
}
