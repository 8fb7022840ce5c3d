/*
 * Builds a cache, keyed by currency Id, of rates with bid and ask swapped. It fills the cache for
 * a starting set of currencies when constructed and adds other currencies the first time they are
 * looked up.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    internal class DiTreasuryBalanceCalculation : CashCurrencyRateProvider
    {
        #region Private fields

        protected readonly Dictionary<string, CurrencyRate> _reversedRates = new Dictionary<string, CurrencyRate>();

        #endregion 

        public DiTreasuryBalanceCalculation(QuotationPlace qp, Currency refCcy, Currency repCcy, IReadOnlyCollection<Currency> initCcy)
            : base(qp, refCcy, repCcy, DateTimeHelper.UtcNow)
        {
            // Preloads one swapped rate per initial currency; duplicate currencies reuse the first
            // cached entry.
            initCcy.ForEach(x => GetReversedRate(x));
        }

        public CurrencyRate GetReversedRate(Currency currencyTo)
        {
            if (currencyTo == null)
                throw new ArgumentNullException("currencyTo");

            if (_reversedRates.ContainsKey(currencyTo.Id))
                return _reversedRates[currencyTo.Id];

            
            var rateFromRefToDeal = FindRate(_currency, currencyTo);
            // Swaps the sides and keeps Avg, so Bid 1.10 and Ask 1.12 become Bid 1.12 and Ask
            // 1.10. If no rate is found, both sides become 1 and Avg is left unset.
            var revRates = rateFromRefToDeal != null ? new CurrencyRate {Ask = rateFromRefToDeal.Bid, Bid = rateFromRefToDeal.Ask, Avg = rateFromRefToDeal.Avg} : new CurrencyRate {Ask = 1.000000M, Bid = 1.000000M};

            _reversedRates.Add(currencyTo.Id, revRates);
            return _reversedRates[currencyTo.Id];
        }
    }
}
