/*
 * Turns a conversion unit into a rate from currencyFrom to currencyTo. A direct rate is used when
 * one is present; otherwise the two rates to the reference currency are chained. Any leg quoted
 * the opposite way is inverted first, and a zero value on such a leg throws DivideByZeroException.
 * Ask, Bid and Avg are then rounded to six decimals, with midpoints rounded away from zero.
 */
using System;

namespace BRADEREX.GeneralSetup.BL.CurrencyRateBL
{
	/// <summary>
	/// Реализация конвертации для данных о курсе
	/// </summary>
	public class CurrencyRateCalculator: ICurrencyRateCalculator
	{
		public CurrencyRate ConvertRate(CurrencyRateConversionUnit conversionUnit, Currency currencyFrom, Currency currencyTo)
		{
			if (conversionUnit == null)
			{
				throw new ArgumentNullException(nameof(conversionUnit));
			}
			if (currencyFrom == null)
			{
				throw new ArgumentNullException(nameof(currencyFrom));
			}
			if (currencyTo == null)
			{
				throw new ArgumentNullException(nameof(currencyTo));
			}
			CurrencyRate result;
			if (conversionUnit.DirectCurrencyRate != null)
			{
				result = CurrencyRateCalculator.CalculateDirectRate(conversionUnit.DirectCurrencyRate, currencyFrom);
			}
			else
			{
				result = CurrencyRateCalculator.CalculateCrossRate(conversionUnit.CrossCurrencyFromRate, conversionUnit.CrossCurrencyToRate, currencyFrom, currencyTo);
			}

			result.Ask = decimal.Round(result.Ask, 6, MidpointRounding.AwayFromZero);
			result.Bid = decimal.Round(result.Bid, 6, MidpointRounding.AwayFromZero);
			result.Avg = decimal.Round(result.Avg, 6, MidpointRounding.AwayFromZero);

			return result;
		}

		private static CurrencyRate CalculateDirectRate(CurrencyRate actualCurrencyRate, Currency currFrom)
		{
			// A stored rate quoted the other way round is inverted. Taking the reciprocal swaps
			// the sides, so the new Ask comes from the old Bid and the new Bid from the old Ask.
			if (actualCurrencyRate.CurrFrom.Id != currFrom.Id)
			{
				return new CurrencyRate
				{
					QuotationPlace = actualCurrencyRate.QuotationPlace,
					CurrFrom = actualCurrencyRate.CurrTo,
					CurrTo = actualCurrencyRate.CurrFrom,
					RateDate = actualCurrencyRate.RateDate,
					Ask = 1 / actualCurrencyRate.Bid,
					Bid = 1 / actualCurrencyRate.Ask,
					Avg = 1 / actualCurrencyRate.Avg
				};
			}
			return actualCurrencyRate;
		}

		private static CurrencyRate CalculateCrossRate(CurrencyRate rateFrom, CurrencyRate rateTo, Currency currFrom, Currency currTo)
		{
			var rate = new CurrencyRate
			{
				QuotationPlace = rateFrom.QuotationPlace,
				CurrFrom = currFrom,
				CurrTo = currTo
			};
			// The cross rate carries the later date of its two legs.
			rate.RateDate = (rateFrom.RateDate > rateTo.RateDate) ? rateFrom.RateDate : rateTo.RateDate;
			// Each leg is turned toward the requested pair before multiplying: the first leg must
			// run from currFrom and the second into currTo. Example: a stored A→R Ask of 90 and a
			// stored B→R Bid of 100, converting A to B, give Ask = 90 × 1/100 = 0.9.
			rate.Ask = (rateFrom.CurrFrom.Id == currFrom.Id) ? rateFrom.Ask : (1 / rateFrom.Bid);
			rate.Ask *= (rateTo.CurrTo.Id == currTo.Id) ? rateTo.Ask : (1 / rateTo.Bid);
			rate.Bid = (rateFrom.CurrFrom.Id == currFrom.Id) ? rateFrom.Bid : (1 / rateFrom.Ask);
			rate.Bid *= (rateTo.CurrTo.Id == currTo.Id) ? rateTo.Bid : (1 / rateTo.Ask);
			rate.Avg = (rateFrom.CurrFrom.Id == currFrom.Id) ? rateFrom.Avg : (1 / rateFrom.Avg);
			rate.Avg *= (rateTo.CurrTo.Id == currTo.Id) ? rateTo.Avg : (1 / rateTo.Avg);
			return rate;
		}
	}
}
