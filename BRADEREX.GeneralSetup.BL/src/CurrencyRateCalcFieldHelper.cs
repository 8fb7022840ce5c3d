using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL.CurrencyRateBL;
using FastEnumUtility;

namespace BRADEREX.GeneralSetup.BL
{
    public static class CurrencyRateCalcFieldHelper
    {
        public static void FillRatesBase<TEnum>(ICalcFieldDataWithRates data, IEnumerable<object[]> fieldValues,
            IDictionary<string, string> entitySpecificParams, int sourceCurrencyIndex, TEnum mFlag)
            where TEnum : struct, Enum
        {
            // Runtime guard; the struct, Enum constraint already rules out non-enum types at
            // compile time.
            if (!typeof(TEnum).IsEnum)
                throw new ArgumentException("Not enum!");
            // Convert.ChangeType to int below would fail or misread other underlying types.
            if (FastEnum.GetUnderlyingType<TEnum>() != typeof(int))
                throw new ArgumentException("Underlying type of enum must be int");

            int mFlagInt = (int)Convert.ChangeType(mFlag, typeof(int));
            FillRatesBase(data, fieldValues, entitySpecificParams, sourceCurrencyIndex, mFlagInt);
        }

        /// <summary>
        /// Fills data.Rates once per flag bit, keyed by source currency, with rates into the target
        /// currency given by entitySpecificParams["Currency"].
        /// </summary>
        public static void FillRatesBase(ICalcFieldDataWithRates data, IEnumerable<object[]> fieldValues,
            IDictionary<string, string> entitySpecificParams, int sourceCurrencyIndex, int mFlag)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            //check flags
            if ((data.Flag & mFlag) != 0) //done already
                return;

            if (fieldValues == null)
                throw new ArgumentNullException(nameof(fieldValues));
            if (entitySpecificParams == null)
                throw new ArgumentNullException(nameof(entitySpecificParams));

            string TargetCurrency = null;
            if (entitySpecificParams.ContainsKey("Currency"))
                TargetCurrency = entitySpecificParams["Currency"];

            //try avoid crash as much as possible
            if (string.IsNullOrEmpty(TargetCurrency))
                return;

            var repoCurrency = IocContainer.Get<IRepository<Currency, string>>();
            Currency targetCurrency = repoCurrency.GetProxy(TargetCurrency);

            var defQpSetting = IocContainer.Get<DefaultQPSetting>();
            var qp = defQpSetting.Value;

            //defAreaSetting == null may happens for some region if no trade area is set as default,
            //then calc just won't be done
            var baseCurr = IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
            // Without a default quotation place or reference currency, rates stay unfilled and the
            // flag stays clear.
            if (qp == null || baseCurr == null)
                return;

            var currencyRateBl = IocContainer.Get<ICurrencyRateBL>();
            foreach (var rec in fieldValues)
            {
                // The value at sourceCurrencyIndex in each row is cast to string and must be a
                // currency code.
                Currency sourceCurrency = repoCurrency.GetProxy((string)rec[sourceCurrencyIndex]);
                // Each source currency is fetched only once, however many rows share it.
                if (!data.Rates.ContainsKey(sourceCurrency.Id))
                {
                    //key not present, insert new record
                    if (sourceCurrency.Id == targetCurrency.Id)
                    {
                        // Same currency: Bid and Ask of 1 make conversion return the amount
                        // unchanged.
                        data.Rates.Add(sourceCurrency.Id, new CurrencyRate()
                        {
                            Bid = 1m,
                            Ask = 1m
                        });
                    }
                    else
                    {
                        CurrencyRate rate = currencyRateBl.GetRate(qp, sourceCurrency, targetCurrency, baseCurr, DateTimeHelper.UtcNow);
                        // May store null if no rate is found; the converters below then return the
                        // amount unchanged.
                        data.Rates.Add(sourceCurrency.Id, rate);
                    }
                }
            }

            // Set only after every row is processed, so an exception in the loop leaves the flag
            // unset.
            data.Flag |= mFlag;
        }

        /// <summary>
        /// Converts at the mid rate. Example: 100 with Avg 0.9 gives 90. Unknown currencies or a
        /// null map return the amount unchanged.
        /// </summary>
        public static decimal GetAvgAmountInOneCurrencyFromPreparedData(Dictionary<string, CurrencyRate> rates, string currency, decimal amount)
        {
            decimal res = amount;
            if (rates?.ContainsKey(currency) != true)
            {
                //cache not prepared yet, we do not do any conversion just return amount given
                return res;
            }

            var currencyRate = rates[currency];
            if (currencyRate != null)
            {
                res = amount * currencyRate.Avg;
            }
            return res;
        }

        /// <summary>
        /// * This function provides the conversion amount to a given currency for a non target currency
        /// * This method assumes the rates property has been setup for calculation.
        /// </summary>
        /// <param name="rates">Cache rates for all currencies to convert</param>
        /// <param name="currency">Currency to convert</param>
        /// <param name="amount">Amount to convert</param>
        /// <param name="isDebit">Indicates whether this is in the debit global state </param>
        public static decimal GetAmountInOneCurrencyFromPreparedData(Dictionary<string, CurrencyRate> rates, string currency, decimal amount, bool isDebit)
        {
            decimal res = amount;
            if (rates?.ContainsKey(currency) != true)
            {
                //cache not prepared yet, we do not do any conversion just return amount given
                return res;
            }

            var currencyRate = rates[currency];
            if (currencyRate != null)
            {
                // Debit uses Bid and credit uses Ask. Example: 100 with Bid 0.89 gives 89.
                res = amount * (isDebit ? currencyRate.Bid : currencyRate.Ask);
            }
            return res;
        }
    }
}
