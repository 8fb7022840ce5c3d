using MiroLin.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.GeneralSetup.BL
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CurrencyRateBL;

    public static class CurrencyRateHelper
    {
        /// <summary>
        /// * This function provides the average rate from each currency to the target currency
        /// * This is the recommended method to use when multiple currency conversion is requested
        /// </summary>
        /// <param name="targetCurCode">Target Currency Code the currency to convert to</param>
        /// <param name="accountCurrencies">Array listing the currencies to convert to the target currency</param>
        public static IDictionary<string, decimal> GetCurrencyAverageRates(string targetCurCode,
                IEnumerable<string> accountCurrencies)
        {
            if (accountCurrencies == null)
                throw new ArgumentNullException(nameof(accountCurrencies));
            
            var result = new Dictionary<string, decimal>();

            var repoCurrency = IocContainer.Get<IRepository<Currency, string>>();
            // Target and source currencies are compared by Id only, so proxies are enough.
            Currency targetCurrency = repoCurrency.GetProxy(targetCurCode);
            var qp = IocContainer.Get<DefaultQPSetting>().Value;

            //defAreaSetting == null may happens for some region if no trade area is set as default,
            //then calc just won't be done
            var baseCurr = IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
            // Returns an empty map, not identity rates, when defaults are missing, so callers must
            // handle absent keys.
            if (qp == null || baseCurr == null)
                return result;

            var currencyRateBl = IocContainer.Get<ICurrencyRateBL>();
            foreach (var c in accountCurrencies)
            {
                Currency sourceCurrency = repoCurrency.GetProxy(c);
                if (!result.ContainsKey(sourceCurrency.Id))
                {
                    //key not present, insert new record
                    if (sourceCurrency.Id != targetCurrency.Id)
                    {
                        var rate = currencyRateBl.GetRate(
                                        qp, sourceCurrency, targetCurrency, 
                                        baseCurr, DateTimeHelper.UtcNow);
                        // A missing rate falls through to the identity rate below instead of
                        // failing.
                        if (rate != null)
                        {
                            result.Add(sourceCurrency.Id, rate.Avg);
                            continue;
                        }
                    }

                    // Avg of Bid 1 and Ask 1 is exactly 1, used for the target currency itself and
                    // for pairs with no rate.
                    result.Add(sourceCurrency.Id, new CurrencyRate() { Bid = 1m, Ask = 1m }.Avg);
                }
            }

            return result;
        }
    }
}
