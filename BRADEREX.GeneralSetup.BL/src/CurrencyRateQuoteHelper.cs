namespace BRADEREX.GeneralSetup.BL
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRADEREX.GeneralSetup.BL.CurrencyRateBL;
    using MiroLin.BL;

    /// <summary>
    /// CurrencyRateQuote helper.
    /// </summary>
    public static class CurrencyRateQuoteHelper
    {
        /// <summary>
        /// Gets the quotation places depending on account
        /// </summary>
        /// <param name="acc">Account</param>
        /// <param name="__">Curr From</param>
        /// <param name="___">Curr To</param>
        /// <returns>Quotation places</returns>
        public static IList<QuotationPlace> GetQuotationPlaces(AccountBaseCompany acc, Currency __ = null, Currency ___ = null, DateTime? ____ = null)
        {
            // The account and the other parameters are ignored; every quotation place is returned.
            return IocContainer.Get<IRepository<QuotationPlace, int>>().Queryable.ToList();
        }

        /// <summary>
        /// Gets the rate between two currencies.
        /// </summary>
        /// <param name="account">statement account</param>
        /// <param name="direction">Debit or Credit.</param>
        /// <param name="quotationPlace">quotation place</param>
        /// <param name="isOpposite">to find the same quotation but in the opposite direction</param>
        public static decimal GetRate(AccountBaseCompany account, Currency currencyFrom, Currency currencyTo, RateDirection direction, DateTime transactionDate, QuotationPlace quotationPlace, bool isOpposite)
        {
            if (account == null)
            {
                // Unlike GetQuote, this method requires an account.
                throw new ArgumentNullException(nameof(account), "Account cannot be null");
            }

            if (currencyFrom == null)
            {
                throw new ArgumentNullException(nameof(currencyFrom), "Currency From cannot be null");
            }

            if (currencyTo == null)
            {
                throw new ArgumentNullException(nameof(currencyTo), "Currency To cannot be null");
            }

            // With no place given, the account's rule-based place is used; this throws if its
            // rules find none.
            quotationPlace = quotationPlace ?? GetQuotationPlace(account);

            var conversionResult = GetConversionResult(account, currencyFrom, currencyTo, transactionDate, quotationPlace);
            var rate = GetRate(direction, conversionResult, isOpposite);

            return rate;
        }

        /// <summary>
        /// Gets the quote between two currencies.
        /// </summary>
        /// <param name="account">statement account</param>
        /// <param name="direction">Debit or Credit</param>
        /// <param name="quotationPlace">quotation place</param>
        public static CurrencyRateQuote GetQuote(AccountBaseCompany account, string currencyFromId, string currencyToId, RateDirection direction, DateTime transactionDate, QuotationPlace quotationPlace)
        {
            var currencyRepo = IocContainer.Get<IRepository<Currency, string>>();
            var currencyFrom = currencyRepo.Get(currencyFromId);
            var currencyTo = currencyRepo.Get(currencyToId);

            return GetQuote(account, currencyFrom, currencyTo, direction, transactionDate, quotationPlace);
        }


        /// <summary>
        /// Gets the quote between two currencies.
        /// </summary>
        /// <param name="account">statement account</param>
        /// <param name="direction">Debit or Credit</param>
        /// <param name="quotationPlace">quotation place</param>
        public static CurrencyRateQuote GetQuote(AccountBaseCompany account, Currency currencyFrom, Currency currencyTo, RateDirection direction, DateTime transactionDate, QuotationPlace quotationPlace)
        {
            if (currencyFrom == null)
            {
                throw new ArgumentNullException(nameof(currencyFrom), "Currency From cannot be null");
            }

            if (currencyTo == null)
            {
                throw new ArgumentNullException(nameof(currencyTo), "Currency To cannot be null");
            }

            // With no account this falls back to the first place, which is null when none exist.
            quotationPlace = quotationPlace ?? GetQuotationPlace(account);
            if (quotationPlace == null)
            {
                throw new InvalidOperationException("No quotation place found");
            }

            var conversionResult = GetConversionResult(account, currencyFrom, currencyTo, transactionDate, quotationPlace);
            var rate = GetRate(direction, conversionResult);
            // The opposite rate is the same conversion read from the other side, so the ask and
            // bid are swapped.
            var rateOpposite = GetRate(direction, conversionResult, true);
            var quote = new CurrencyRateQuote
            {
                Id = quotationPlace.Id,
                qpId = quotationPlace.Id,
                qpCode = quotationPlace.Code,
                qpDescription = quotationPlace.Description,
                CurrFromId = currencyFrom.Id,
                CurrToId = currencyTo.Id,
                Direction = direction,
                CurrRateDate = conversionResult?.CalculatedRate.RateDate,
                CalcRate = rate,
                CalcRateOpposite = rateOpposite,
                OriginalDirectRate = conversionResult?.OriginalDirectRate
            };

            return quote;
        }

        /// <summary>
        /// Gets the quotation place for the account
        /// </summary>
        /// <param name="account">statement account</param>
        /// <exception cref="InvalidOperationException">No quotation place found for the account</exception>
        public static QuotationPlace GetQuotationPlace(AccountBaseCompany account)
        {
            if (account == null)
            {
                return GetQuotationPlaces(null).FirstOrDefault();
            }

            var lRate = IocContainer.Get<Lazy<IQuotationPlaceIdentificationRuleRepository>>();
            var qp = lRate.Value.GetQuotationPlaceFromRules(account)?.QuotationPlace;
            // The lazy wrapper is resolved from the container and released once used.
            IocContainer.Release(lRate);

            if (qp == null)
            {
                throw new InvalidOperationException($"Quotation place for acc '{account.Code}' not found");
            }

            return qp;
        }

        /// <summary>
        /// Gets conversion result
        /// </summary>
        /// <param name="account">mandatory for cash accounts</param>
        /// <param name="currencyFrom">transaction currency</param>
        /// <param name="currencyTo">reference currency, used only for transaction code with account</param>
        /// <param name="transactionDate">transaction date</param>
        /// <param name="quotationPlace">quotation place</param>
        public static CurrencyConversionResult GetConversionResult(AccountBaseCompany account, Currency currencyFrom, Currency currencyTo, DateTime transactionDate, QuotationPlace quotationPlace)
        {
            var accCurr = currencyTo;
            if (account != null)
            {
                // With an account, its owner's country reference currency replaces currencyTo as
                // the account currency; the account chain must be fully set.
                accCurr = account.AccOwner.CountryRegion.RefCurrency;
            }

            return IocContainer.Get<ICurrencyRateBL>().GetConversionResult(quotationPlace, currencyFrom, currencyTo, accCurr, transactionDate);
        }

        private static decimal GetRate(RateDirection direction, CurrencyConversionResult convResult, bool isOpposite = false)
        {
            if (convResult == null)
            {
                // A missing conversion gives a neutral rate of 1 rather than failing.
                return 1.000000M;
            }
            
            if (!isOpposite)
            {
                // Debit reads the bid and Credit reads the ask; the opposite flag reverses this.
                return direction == RateDirection.Debit ? convResult.CalculatedRate.Bid : convResult.CalculatedRate.Ask;
            }

            return direction == RateDirection.Debit ? convResult.CalculatedRate.Ask : convResult.CalculatedRate.Bid;
        }
    }
}
